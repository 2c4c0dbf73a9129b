using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>The jobs whose result is reached through their views (Prefabs/NGUI), clicked as NGUI delivers clicks.</summary>
    public class ViewTests : GameTest, IClassFixture<ServerFixture>
    {
        readonly ServerFixture _server;

        public ViewTests(ServerFixture server)
        {
            _server = server;
            Scene();
        }

        [Fact]
        public void Present_ClaimedFromTheMailBox_ReachesTheWallet()
        {
            // The mail button of the store scene, with its badge.
            GameObject mail = Add("mail_Button", typeof(UISprite));
            Add("mail_Button/mailCnt_Widget", typeof(UIWidget));
            Add("mail_Button/mailCnt_Widget/mailCnt_Label", typeof(UILabel));
            Add("mail_Button", typeof(NGUIStore_MailButton));
            int coins = MarketManager.SavedCoin;
            Engine.Step();

            Click(mail);
            const string row = "store_MailBox/mailBox_Container/mailBox_Container/mailBox_ScrollView/mailBox_Grid/store_Mail";
            RunUntil(() => GameObject.Find(row) != null, 10);
            Click(row);

            // The new player's welcome present: 500 coins, credited as the reward popup opens.
            Assert.NotNull(GameObject.Find("popUp_RewardInfo"));
            Assert.Equal(coins + 500, MarketManager.SavedCoin);
            Engine.Step();
            Click("popUp_RewardInfo");
            RunUntil(() => GameObject.Find("popUp_RewardInfo") == null, 60);
            NoErrors();
        }

        [Fact]
        public void Achievement_ClaimedFromItsRow_ReachesTheWallet()
        {
            // The achievements scene's list panel; the manager finds it in Awake.
            GameObject panel = Add("achievements_Panel/achievements_ScrollView", typeof(UIScrollView)).transform.parent.gameObject;
            Add("achievements_Panel/achievements_ScrollView/achievements_Grid", typeof(UIGrid));
            panel.AddComponent<NGUIAchievements_AchievementsPanel>();
            // Achievement 60160: one 1-card normal pack opened, 100 coins; reached as the card scene counts it.
            Achievement achievement = DataManager.SavedAchievementList.Find(a => a._achievementInfoArray[(int)Lib.Enum.AchievementInfo.AchievementNo] == 60160);
            Util.PlayerPref.AddInt("1x1CardPackCnt");
            _ = AchievementsManager.Instance;
            int coins = MarketManager.SavedCoin;

            // Rows are added one per frame; its row's get_Button claims it.
            void ClaimOnItsRow()
            {
                NGUIAchievements_Achievement row = null;
                RunUntil(() => (row = panel.GetComponentsInChildren<NGUIAchievements_Achievement>().FirstOrDefault(r => r._Achievement == achievement)) != null, 60);
                Click(row.transform.Find("get_Button").gameObject);
            }

            ClaimOnItsRow();

            Assert.NotNull(GameObject.Find("popUp_RewardInfo"));
            Assert.Equal(coins + 100, MarketManager.SavedCoin);
            // Claimed once only: the row is rebuilt and a second click gives nothing.
            ClaimOnItsRow();
            Assert.Equal(coins + 100, MarketManager.SavedCoin);
            NoErrors();
        }

        [Fact]
        public void CardPack_BoughtWithCoins_PlaysItsEffectAndIsCountedForTheAchievements()
        {
            // The card scene's manager, and one of its pack tiles: one normal card for 100 coins.
            _ = CardManager.Instance;
            NGUICard_CardPack pack = CardTests.Pack(CardManager.CardLevel.Normal, Lib.Enum.CardPackCardAmount.Single, 100);
            MarketManager.ChangeCoin("test", 100);
            int coins = MarketManager.SavedCoin;
            Engine.Step();

            Click(pack.gameObject);
            Engine.Step();
            Click("popUp_CardPack/yes_Button");
            RunUntil(() => GameObject.Find("effect_SingleCardPack") != null, 60);
            Assert.Equal(coins - 100, MarketManager.SavedCoin);
            Assert.Equal(1, Util.Achievements.TypeStatus(16, false));

            NGUICard_Effect effect = GameObject.Find("effect_SingleCardPack").GetComponent<NGUICard_Effect>();
            Engine.Step();
            Click("effect_SingleCardPack/cardPacks_Button");
            Assert.True(effect._isEffectActive);
            RunUntil(() => !effect._isEffectActive, 1000);
            // A redraw on the same screen after a super card shows the next card's info again.
            effect.Description(Util.CardTools.SuperSkillCard());
            effect.Description(DataManager.SavedCardList.Last());
            Assert.True(effect.transform.Find("result_Container/cardInfo_Widget").gameObject.activeSelf);
            Click("effect_SingleCardPack/ok_Button");
            RunUntil(() => effect == null, 60);
            NoErrors();
        }

        [Fact]
        public void Merge_ChosenOnTheCardPanel_PlaysEffectMergeCardToItsEnd()
        {
            // The merge scene's panels as their scripts look them up, and its merge button.
            CardTests.MergePanels();
            foreach (string part in new[] { "merge_Sprite", "merge_Label", "cost_Label" })
            {
                Add("merge_Button/" + part, part.EndsWith("Sprite") ? typeof(UISprite) : typeof(UILabel));
            }
            Add("merge_Button", typeof(NGUIMerge_MergeButton));
            // Five more level-1 cards: two parents and three materials make a sure merge.
            Card[] chosen = Enumerable.Range(1, 5).Select(i => Util.CardTools.NewFixedCard(1, i)).ToArray();
            DataManager.SavedCardList.AddRange(chosen);
            MarketManager.ChangeCoin("test", 20);
            int coins = MarketManager.SavedCoin;
            MergeManager manager = MergeManager.Instance;
            Engine.Step();

            foreach (Card card in chosen)
            {
                GameObject view = manager._CardPanel._NGUICardArray.First(c => c.Card == card).gameObject;
                UICamera.Notify(view, "OnPress", true);
                UICamera.Notify(view, "OnPress", false);
            }
            Assert.Equal(100, (int)manager._MergePanel._mergePercent);
            Click("merge_Button");
            Engine.Step();
            Click("popUp_Info/yes_Button");

            Assert.Equal(coins - 20, MarketManager.SavedCoin);
            GameObject effect = GameObject.Find("effect_Panel/effect_MergeCard");
            UIWidget ok = effect.transform.Find("ok_Button").GetComponent<UIWidget>();
            Engine.Step();
            RunUntil(() => ok.alpha >= 1f, 1000);
            Click(ok.gameObject);
            RunUntil(() => effect == null, 60);
            NoErrors();
        }

        [Fact]
        public void Keyboard_OpenedFromTheNickname_SetsTheUserIDThroughTheServer()
        {
            // The game's first start makes this folder before the player's server data is saved.
            Directory.CreateDirectory(SaveFolder + Lib.Dir._openPath);
            GameObject nickname = Add("nickname_Label", typeof(UILabel), typeof(NGUILabel_Localization), typeof(NGUIStatus_StatusBar_Nickname));
            Engine.Step();

            Click(nickname);
            Engine.Step();
            foreach (char key in "agent7") Click("popUp_Keyboard/keyboard_Container/" + key + "_Button");
            Click("popUp_Keyboard/keyboard_Container/enter_Button");
            RunUntil(() => GameObject.Find("popUp_Keyboard") == null);

            Assert.Equal("agent7", PlayerInfo_Solravio.UserID);
            Assert.Equal(PlayerInfo_Solravio.UserNumber + ",agent7", _server.Call("/GetUser.php?userNumber=" + PlayerInfo_Solravio.UserNumber + "&clientKey=" + PlayerInfo_Solravio.ClientKey));
            Assert.Equal("agent7", nickname.GetComponent<UILabel>().text);
            NoErrors();
        }
    }
}
