using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
    public class PlayTests : GameTest
    {
        /// <summary>
        /// A classic round (scene 3) as the player sets it up; the head comes from the test's own
        /// player2D view (the spawners, which need the missing gameplay prefabs, log errors). The
        /// physics engine is not here, so the test delivers the touch as it would.
        /// </summary>
        [Fact]
        public void AnEnemyTouchEndsTheClassicRoundWithItsCoinsButNotWhileInvincible()
        {
            SceneManager.LoadScene(Lib.Scn._03ClassicPlay);
            Engine.Step();
            Scene();
            ClassicManager manager = new GameObject("classicManager").AddComponent<ClassicManager>();
            Engine.RunFrames(3);
            Snake_Body_Head head = manager._Player;
            manager._coins = 7;
            GameObject enemy = new GameObject("enemy2D_00_tomcat(Clone)") { tag = "Enemy" };
            Collider2D touch = enemy.AddComponent<CircleCollider2D>();

            head._invincibleTime = 5F;
            head.gameObject.SendMessage("OnTriggerEnter2D", touch);
            Engine.RunFrames(240);
            Assert.True(head != null);
            Assert.Equal(1F, (float)head._health);

            head._invincibleTime = 0F;
            head.gameObject.SendMessage("OnTriggerEnter2D", touch);
            RunUntil(() => GameObject.Find("gameOver_Classic") != null, 600);
            Assert.True(head == null);
            // The round's coins and the level's bonus for a score under 3000.
            Engine.RunFrames(5);
            Assert.Equal(7 + 20, MarketManager.SavedCoin);
        }

        /// <summary>
        /// The challenge select scene (4): with stage 0 cleared (ChallBestScore 200) stage 1 can be
        /// chosen, as the play button lets it play; stage 2 is still refused.
        /// </summary>
        [Fact]
        public void AClearedStageOpensTheNextOneAndALockedOneIsRefused()
        {
            ObscuredPrefs.SetInt("ChallBestScore", 200);
            SceneManager.LoadScene(Lib.Scn._04ChallengeSelect);
            Engine.Step();
            Scene();
            // The card list and the card info the select manager shows.
            Add("card_Panel/card_ScrollView/card_Grid", typeof(UIGrid));
            Add("card_Panel/card_ScrollView", typeof(UIScrollView));
            Add("card_Panel", typeof(NGUISelect_CardPanel));
            const string info = "select_Panel/cardInfo_Container/";
            Add(info + "background_Sprite", typeof(UISprite));
            Add(info + "img_Sprite", typeof(UISprite));
            Add(info + "name_Label", typeof(UILabel), typeof(NGUILabel_Localization));
            foreach (string skill in new[] { info + "skill1_Button", info + "skill2_Button" })
            {
                Add(skill + "/glow_Sprite", typeof(UISprite), typeof(TweenAlpha));
                Add(skill + "/skill_Sprite", typeof(UISprite));
                Add(skill + "/question_Sprite", typeof(UISprite));
                Add(skill + "/skill_Label", typeof(UILabel), typeof(NGUILabel_Localization));
                Add(skill, typeof(NGUI_SkillContainer));
            }
            Add("select_Panel/cardInfo_Container", typeof(NGUI_CardInfoContainer));
            Add("select_Panel", typeof(NGUISelect_SelectPanel));
            new GameObject("selectManager").AddComponent<SelectManager>();
            Engine.RunFrames(3);

            Click(StageButton(1));
            Assert.Equal(1, ChallengeManager_Mission.StageLevel);
            Assert.Null(GameObject.Find("popUp_Info"));

            Click(StageButton(2));
            Assert.Equal(1, ChallengeManager_Mission.StageLevel);
            Assert.NotNull(GameObject.Find("popUp_Info"));
            NoErrors();
        }

        private static GameObject StageButton(int level)
        {
            GameObject button = Add("stage" + level + "_Button");
            Add("stage" + level + "_Button/button_Sprite", typeof(UISprite));
            Add("stage" + level + "_Button/button_Label", typeof(UILabel));
            button.AddComponent<NGUISelect_Challenge_DifficultyButton>()._level = level;
            Engine.Step();
            return button;
        }
    }
}
