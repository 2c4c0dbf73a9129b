using System;
using System.Collections.Generic;
using System.IO;
using CodeStage.AntiCheat.ObscuredTypes;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The platform services as the game's screens use them: the store's hard purchase through the
    /// billing stand-in and the stand-in server, the push switch, and the achievement report.
    /// </summary>
    public class ServiceTests : GameTest, IClassFixture<ServerFixture>
    {
        public ServiceTests()
        {
            // The engine assembly is not reset by GameTest.
            UnityPurchasing.Paid = false;
            UnityPurchasing.PendingPurchases.Clear();
            // The game's first start makes this folder before the player's server data is saved.
            Directory.CreateDirectory(SaveFolder + Lib.Dir._openPath);
            // Made and started by the logo scene, kept across scenes: the buttons play their clicks on it.
            new GameObject("audioManager").AddComponent<AudioManager>();
            Engine.RunFrames(1);
        }

        public override void Dispose()
        {
            UnityPurchasing.Paid = false;
            base.Dispose();
        }

        private static void Register()
        {
            ServerManager_Solravio.Instance.Register();
            RunUntil(() => !ServerManager_Solravio.Instance._isRegistering);
            Assert.True(PlayerInfo_Solravio.IsRegistered);
        }

        private static GameObject Child(GameObject parent, string name)
        {
            GameObject child = new GameObject(name);
            child.transform.parent = parent.transform;
            child.layer = parent.layer;
            return child;
        }

        /// <summary>The interface root every screen's scene holds, as the player makes it; its scene_Panel.</summary>
        private static GameObject ScenePanel()
        {
            Player.Scenes.Root();
            return GameObject.Find("scene_Panel");
        }

        /// <summary>
        /// Opens the 25 bricks pack in the store screen and presses buy, then runs until the store's
        /// loading widget is down. True when the purchase reached the server's receipt check.
        /// </summary>
        private static bool BuyBricksInStore()
        {
            GameObject scenePanel = ScenePanel();
            new GameObject("bricksManager").AddComponent<BricksManager>();
            new GameObject("storeManager").AddComponent<StoreManager>();
            NGUIStore_ProductPack pack = Util.OtherNGUI.Product(scenePanel, 0, Lib.Str._25BricksPack, 40510, 12, 25, 0, 13, 0.99f);
            Engine.RunFrames(2);

            pack.gameObject.SendMessage("OnClick");
            Engine.RunFrames(2);
            GameObject.Find("yes_Button").SendMessage("OnClick");

            NGUILoad_LoadingWidget loading = (NGUILoad_LoadingWidget)UnityEngine.Object.FindObjectOfType(typeof(NGUILoad_LoadingWidget));
            Assert.True(loading._isActive);
            bool validated = false;
            RunUntil(() => { validated |= ServerManager_Solravio.Instance._isDoingHardPurchase; return !loading._isActive; });
            return validated;
        }

        [Fact]
        public void AnUnpaidHardPurchaseEndsBeforeTheServerAndCreditsNothing()
        {
            Register();

            Assert.False(BuyBricksInStore());

            Assert.Equal(0, BricksManager.CurrentBricks);
            Assert.False(ObscuredPrefs.GetBool("InAppUser", false));
        }

        [Fact]
        public void APaidHardPurchaseReachesTheServerCheckAndIsConfirmedToTheStore()
        {
            Register();
            UnityPurchasing.Paid = true;
            List<string> answers = new List<string>();
            Application.LogCallback log = (text, stack, type) => { if (text.StartsWith("DoHardPurchase")) answers.Add(text); };
            Application.logMessageReceived += log;
            try
            {
                Assert.True(BuyBricksInStore());
            }
            finally
            {
                Application.logMessageReceived -= log;
            }

            // The stand-in server has no receipt of the stand-in store, so it checks the
            // transaction and refuses it as unpaid (-4) rather than as a bad request.
            Assert.Equal(new[] { "DoHardPurchase Error: -4" }, answers);
            Assert.Empty(UnityPurchasing.PendingPurchases);
            Assert.Equal(0, BricksManager.CurrentBricks);
        }

        [Fact]
        public void TurningPushOffCancelsTheHeartAndKeyNotifications()
        {
            NotificationManager.Scheduled.Clear();
            MarketManager.HeartTakeValue(1);
            MarketManager.KeyTakeValue(1);
            Assert.Equal(new[] { 10010, 10011 }, new SortedSet<int>(NotificationManager.Scheduled.Keys));

            // The option screen's switch, as the scene holds it.
            GameObject button = new GameObject("push_Button");
            Child(button, "bool_Sprite").AddComponent<UISprite>();
            GameObject label = Child(button, "bool_Label");
            label.AddComponent<UILabel>();
            label.AddComponent<NGUIOption_Label>()._fontSizeArray = new int[0];
            button.AddComponent<NGUIOption_PushButton>();
            Engine.RunFrames(1);

            button.SendMessage("OnClick");

            Assert.False(OptionManager.Push);
            Assert.Empty(NotificationManager.Scheduled);
        }

        [Fact]
        public void Contact_OpensTheSupportPageWithTheUserIDAsOneQueryValue()
        {
            PlayerInfo_Solravio.UserID = "Tom&Jerry=1 #2";
            SceneManager.LoadScene(Lib.Scn._09Setting);
            Engine.Step();
            Scene();
            new GameObject("optionManager").AddComponent<OptionManager>();
            Engine.RunFrames(1);

            GameObject contact = new GameObject("contact_Button");
            contact.AddComponent<NGUIOption_ContactButton>();
            Click(contact);

            var page = new Uri(GameObject.Find("WebViewObject").GetComponent<UniWebView>().url);
            Assert.Equal("https", page.Scheme);
            Assert.Equal("Tom&Jerry=1 #2", System.Web.HttpUtility.ParseQueryString(page.Query)["GameNickName"]);
        }

        /// <summary>The achievements screen: its panel and list, then the manager.</summary>
        private static void OpenAchievements()
        {
            GameObject panel = Child(ScenePanel(), "achievements_Panel");
            GameObject scroll = Child(panel, "achievements_ScrollView");
            scroll.AddComponent<UIScrollView>();
            Child(scroll, "achievements_Grid").AddComponent<UIGrid>();
            panel.AddComponent<NGUIAchievements_AchievementsPanel>();
            new GameObject("achievementsManager").AddComponent<AchievementsManager>();
        }

        [Fact]
        public void AClaimedAchievementIsReportedOnce()
        {
            PlayGamesPlatform.ReportedProgress.Clear();
            GooglePlayService.Authenticate();
            Achievement first = DataManager.SavedAchievementList.Find(a => a._achievementInfoArray[(int)Lib.Enum.AchievementInfo.AchievementNo] == 60000);
            // Five easy classic games, its goal.
            for (int i = 0; i < 5; i++)
            {
                Util.PlayerPref.AddInt("ClassEasyCnt");
            }

            OpenAchievements();
            NGUIAchievements_Achievement row = null;
            RunUntil(() => (row = Array.Find(UnityEngine.Object.FindObjectsOfType<NGUIAchievements_Achievement>(), r => r._Achievement == first)) != null, 600);
            GameObject claim = row.transform.Find("get_Button").gameObject;
            claim.SendMessage("OnClick");
            claim.SendMessage("OnClick");
            Engine.RunFrames(10);

            // Opened again, the screen reports what was claimed but not uploaded yet.
            SceneManager.LoadScene(Lib.Scn._10Achievements);
            Engine.RunFrames(1);
            OpenAchievements();
            Engine.RunFrames(10);

            Assert.Equal(new[] { new KeyValuePair<string, double>("CgkImuWzhLkPEAIQAQ", 100.0) }, PlayGamesPlatform.ReportedProgress);
        }
    }
}
