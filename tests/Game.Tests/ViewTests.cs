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
        readonly List<string> _errors = new List<string>();
        readonly ServerFixture _server;

        public ViewTests(ServerFixture server)
        {
            _server = server;
            Application.logMessageReceived += Collect;
            new GameObject("camera").AddComponent<Camera>().gameObject.tag = "MainCamera";
            foreach (string panel in new[] { "scene_Panel", "popUp_Panel", "loading_Panel", "effect_Panel" })
            {
                new GameObject(panel);
            }
            // The game's sound player, up since its first scene.
            _ = AudioManager.Instance;
            Engine.Step();
        }

        public override void Dispose()
        {
            Application.logMessageReceived -= Collect;
            base.Dispose();
        }

        void Collect(string message, string stackTrace, LogType type)
        {
            if (type == LogType.Exception) _errors.Add(message + "\n" + stackTrace);
        }

        static void Click(GameObject go) => UICamera.Notify(go, "OnClick", null);

        static void Click(string path) => Click(GameObject.Find(path));

        /// <summary>A scene object at the path (made where missing; the first name is a scene root), with the components added.</summary>
        static GameObject Add(string path, params System.Type[] components)
        {
            string[] names = path.Split('/');
            Transform t = (GameObject.Find(names[0]) ?? new GameObject(names[0])).transform;
            foreach (string name in names.Skip(1))
            {
                Transform child = t.Find(name);
                if (child == null) (child = new GameObject(name).transform).parent = t;
                t = child;
            }
            foreach (System.Type type in components) t.gameObject.AddComponent(type);
            NGUILabel_Localization label = t.GetComponent<NGUILabel_Localization>();
            if (label != null) label.i_fontSizeArray = new int[0];
            return t.gameObject;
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
            Assert.True(_errors.Count == 0, string.Join("\n", _errors));
        }

        [Fact]
        public void Achievement_ClaimedFromItsRow_ReachesTheWallet()
        {
            // The achievements scene's list panel; the manager finds it in Awake.
            GameObject panel = Add("achievements_Panel/achievements_ScrollView", typeof(UIScrollView)).transform.parent.gameObject;
            Add("achievements_Panel/achievements_ScrollView/achievements_Grid", typeof(UIGrid));
            panel.AddComponent<NGUIAchievements_AchievementsPanel>();
            // Achievement 60160: one 1-card normal pack opened, 100 coins; reached as the card scene counts it.
            Achievement achievement = DataManager.SavedAchievementList.Find(a => a._achievementInfoArray[0] == 60160);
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
            Assert.True(_errors.Count == 0, string.Join("\n", _errors));
        }

        [Fact]
        public void CardPack_BoughtWithCoins_PlaysItsEffectAndIsCountedForTheAchievements()
        {
            // The card scene's manager, and one of its pack tiles: one normal card for 100 coins.
            _ = CardManager.Instance;
            var pack = NGUITools.AddChild(null, Resources.Load("Prefabs/NGUI/container_CardPack") as GameObject).GetComponent<NGUICard_CardPack>();
            pack._currencyType = 0;
            pack._currencyAmount = 100;
            pack._cardLevel = 1;
            pack._cardAmount = 1;
            pack._isActive = true;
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
            Click("effect_SingleCardPack/ok_Button");
            RunUntil(() => effect == null, 60);
            Assert.True(_errors.Count == 0, string.Join("\n", _errors));
        }

        [Fact]
        public void Merge_ChosenOnTheCardPanel_PlaysEffectMergeCardToItsEnd()
        {
            // The merge scene's panels as their scripts look them up, and its merge button.
            Add("card_Panel/card_ScrollView", typeof(UIScrollView));
            Add("card_Panel/card_ScrollView/card_Grid", typeof(UIGrid));
            Add("card_Panel", typeof(NGUIMerge_CardPanel));
            var cardView = Resources.Load("Prefabs/NGUI/container_Card") as GameObject;
            foreach (string slot in new[] { "mergeCards_Container/selectedCard1_Button", "mergeCards_Container/selectedCard2_Button",
                "materialCards_Container/card1", "materialCards_Container/card2", "materialCards_Container/card3" })
            {
                NGUITools.AddChild(Add("select_Panel/" + slot.Split('/')[0]), cardView).name = slot.Split('/')[1];
            }
            Add("select_Panel", typeof(NGUIMerge_SelectPanel));
            Add("merge_Panel/infoArea_Container/infoIndicator_Sprite", typeof(UISprite), typeof(TweenAlpha), typeof(TweenScale));
            Add("merge_Panel/infoArea_Container", typeof(UIWidget), typeof(NGUIMerge_InfoArea));
            Add("merge_Panel/mergeInfo_Container/percent_Container/percentCnt_Label", typeof(UILabel));
            Add("merge_Panel/mergeInfo_Container/name_Container/mainName_Label", typeof(UILabel), typeof(NGUILabel_Localization));
            Add("merge_Panel/mergeInfo_Container/name_Container/subName_Label", typeof(UILabel), typeof(NGUILabel_Localization));
            const string skills = "merge_Panel/mergeInfo_Container/skills_Container/";
            for (int i = 0; i < 4; i++)
            {
                Add(skills + "skill" + i + "_Sprite", typeof(UISprite));
                Add(skills + "skillLabels_Container/skill" + i + "_Label", typeof(UILabel), typeof(NGUILabel_Localization));
            }
            Add(skills + "skillLabels_Container/info_Label", typeof(UILabel), typeof(NGUILabel_Localization));
            Add("merge_Panel", typeof(NGUIMerge_MergePanel));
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
            Assert.True(_errors.Count == 0, string.Join("\n", _errors));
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
            Assert.True(_errors.Count == 0, string.Join("\n", _errors));
        }
    }
}
