using System.Collections.Generic;
using Player;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The start from scene 0 as player/ runs it: its scene objects, frames, one touch once the
    /// logo is ready, until the title scene's manager has started and the player is registered.
    /// </summary>
    public class StartTests : GameTest, IClassFixture<ServerFixture>
    {
        private readonly ServerFixture _server;
        private readonly List<string> _log = new List<string>();

        public StartTests(ServerFixture server)
        {
            _server = server;
            Engine.SceneLoaded += Scenes.Setup;
            Application.logMessageReceived += Collect;
        }

        public override void Dispose()
        {
            Engine.SceneLoaded -= Scenes.Setup;
            Application.logMessageReceived -= Collect;
            base.Dispose();
        }

        private void Collect(string message, string stackTrace, LogType type)
        {
            _log.Add(message);
        }

        /// <summary>As player/Program.cs: scene 0's objects, then frames with a touch once the logo is ready.</summary>
        private static void RunStart()
        {
            Scenes.Setup(Lib.Scn._00Logo);
            bool touched = false;
            RunUntil(() =>
            {
                LogoManager logo = Object.FindObjectOfType(typeof(LogoManager)) as LogoManager;
                if (!touched && logo != null && logo._isReady)
                {
                    touched = true;
                    Engine.Touch();
                }
                return SceneManager.GetActiveScene().buildIndex == Lib.Scn._01Title
                    && Object.FindObjectOfType(typeof(NGUIStatus_StatusBar)) != null // TitleManager.Start made it
                    && PlayerInfo_Solravio.IsRegistered && !ServerManager_Solravio.Instance._isRegistering;
            });
        }

        [Fact]
        public void NewSaveGetsANewPlayerAndTheNextStartKeepsIt()
        {
            RunStart();

            Assert.True(TitleManager._firstPlay);
            foreach (string data in new[] { "Card", "Achievement", "Present", "Market" })
            {
                Assert.Contains("logoManager: Restarting " + data + " Data", _log);
            }
            Assert.Contains("Server Initialized", _log);
            Assert.Equal(5, DataManager.SavedCardList.Count);
            Assert.Equal(150, MarketManager.SavedCoin);
            string userNumber = PlayerInfo_Solravio.UserNumber;
            Assert.NotEqual(string.Empty, PlayerInfo_Solravio.ClientKey);
            Assert.NotEqual("-1", _server.Call("/GetUser.php?userNumber=" + userNumber + "&clientKey=" + PlayerInfo_Solravio.ClientKey));

            // Play changes the save; the tutorial's end clears the flag. The next start, with the
            // game's memory cleared as in a new process, takes the returning player's path and
            // keeps the save as it was left.
            DataManager.SavedCardList.RemoveAt(0);
            DataManager.SaveCardList(string.Empty);
            MarketManager.ChangeCoin(string.Empty, 1);
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetBool("FirstPlay", false);
            Restart();
            _log.Clear();
            RunStart();

            Assert.False(TitleManager._firstPlay);
            Assert.DoesNotContain(_log, line => line.Contains("Restarting"));
            Assert.Equal(4, DataManager.SavedCardList.Count);
            Assert.Equal(151, MarketManager.SavedCoin);
            Assert.Equal(userNumber, PlayerInfo_Solravio.UserNumber);
        }
    }
}
