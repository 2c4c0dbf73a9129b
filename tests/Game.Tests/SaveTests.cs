/*
 * Checks how the wallet, the player's server data and the card list are read back from their save
 * files, falling back to a second file and then a backup when one is damaged, and how validation
 * drops data of another install. The tests share GameTest's SaveFolder and clear the managers'
 * private static caches by reflection, so the next property read has to load from disk again, as a
 * new start of the game would. Within a test the order of damage, validation and rereads matters,
 * because each read or validation may rewrite files.
 */
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using Xunit;

namespace Game.Tests
{
    /// <summary>The wallet and the card list as the game saves, reads back and validates them.</summary>
    public class SaveTests : GameTest
    {
        /// <summary>
        /// The backup the wallet test falls back to after both numbered market files fail; the
        /// tests delete it or overwrite it.
        /// </summary>
        string Backup => Path.Combine(SaveFolder, "Unity", "09ac64ea-bf34-8ae6-db36-ac6d5fab1cda", "system");

        /// <summary>Forgets the wallet in memory, as a new start of the game does, and reads it again.</summary>
        static int CoinsAfterRestart()
        {
            // Nulling the private static cache makes the SavedCoin getter load the wallet again
            // instead of returning the copy in memory.
            typeof(MarketManager).GetField("_Market", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            return MarketManager.SavedCoin;
        }

        /// <summary>
        /// Plain text in place of serialized data, so the game's read of that file fails.
        /// </summary>
        void Damage(string file) => File.WriteAllText(Path.Combine(SaveFolder, file), "damaged");

        /// <summary>
        /// Writes the graph with BinaryFormatter, the format the card list test later deserializes
        /// from tb_card_00.dat.
        /// </summary>
        static void Write(string file, object graph)
        {
            using var stream = File.Create(file);
            new BinaryFormatter().Serialize(stream, graph);
        }

        [Fact]
        public void Wallet_IsReadBackFromTheSecondFileThenTheBackup()
        {
            MarketManager.RestartMarketData("test");
            MarketManager.ChangeCoin("test", 150);
            Assert.Equal(150, CoinsAfterRestart());

            Damage("tb_market_00.dat");
            // With tb_market_00.dat damaged, the 150 can only come from tb_market_01.dat.
            Assert.Equal(150, CoinsAfterRestart());

            // The backup is refreshed by validation only, so it still holds the restart's empty wallet until then.
            MarketManager.MarketValidation("test");
            Damage("tb_market_00.dat");
            Damage("tb_market_01.dat");
            // Both numbered files are damaged here, so the 150 has to come from the backup that
            // validation wrote.
            Assert.Equal(150, CoinsAfterRestart());
            // Reading the backup wrote both files again.
            File.Delete(Backup);
            Assert.Equal(150, CoinsAfterRestart());

            // With every copy damaged the wallet starts afresh, and the files it failed to read can be written again.
            Damage("tb_market_00.dat");
            Damage("tb_market_01.dat");
            File.WriteAllText(Backup, "damaged");
            // Zero coins shows the wallet was created afresh rather than read from any copy.
            Assert.Equal(0, CoinsAfterRestart());
        }

        [Fact]
        public void ServerInfo_StartsAfreshWhenItsFileAndItsBackupAreDamaged()
        {
            // The server data's backup, named "server", sits in the same folder as the wallet's
            // backup.
            Directory.CreateDirectory(Path.GetDirectoryName(Backup));
            PlayerInfo_Solravio.UserID = "first";
            PlayerInfo_Solravio.SavePlayerServerInfoData("test");
            Damage("tb_playerServerInfo_00.dat");
            File.WriteAllText(Path.Combine(Path.GetDirectoryName(Backup), "server"), "damaged");
            typeof(PlayerInfo_Solravio).GetField("_PlayerServerInfo", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);

            // An empty UserID instead of "first" shows the server data was created afresh.
            Assert.Equal(string.Empty, PlayerInfo_Solravio.UserID);
        }

        [Fact]
        public void CardList_IsReadBackFromTheSecondFileWhenTheFirstIsDamaged()
        {
            DataManager.SavedCardList.Add(Util.CardTools.NewFixedCard(2, 7));
            DataManager.SaveCardList("test");
            DataManager.SaveSecCardList();

            Damage("tb_card_00.dat");
            typeof(DataManager).GetField("_SavedCardList", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, new List<Card>());
            // The cache was replaced with an empty list, not null, yet six cards come back, so the
            // getter reread them from the second file.
            Assert.Equal(6, DataManager.SavedCardList.Count);
        }

        [Fact]
        public void MarketValidation_ResetsAWalletOfAnotherInstallAndKeepsOurOwn()
        {
            var wallet = new Market();
            wallet._MarketDictionary = new Dictionary<string, int> { { "applicationID", DataManager.ApplicationID }, { "heart", 0 }, { "key", 0 }, { "coin", 500 } };
            Write(Path.Combine(SaveFolder, "tb_market_00.dat"), wallet);
            MarketManager.MarketValidation("test");
            Assert.Equal(500, MarketManager.SavedCoin);

            // The ID is one off from ours; until validation runs, a plain restart still reads the
            // 500 coins.
            wallet._MarketDictionary["applicationID"] = DataManager.ApplicationID + 1;
            Write(Path.Combine(SaveFolder, "tb_market_00.dat"), wallet);
            Assert.Equal(500, CoinsAfterRestart());
            MarketManager.MarketValidation("test");
            Assert.Equal(0, MarketManager.SavedCoin);
            // The reset was saved as well, so it survives a restart.
            Assert.Equal(0, CoinsAfterRestart());
        }

        [Fact]
        public void CardListValidation_DiscardsCardsOfAnotherInstall()
        {
            List<Card> cards = DataManager.SavedCardList;
            var foreign = Util.CardTools.NewFixedCard(1, 6);
            foreign._applicationID = DataManager.ApplicationID + 1;
            // An own card from an older save, before cards had a name and a sub name.
            var old = Util.CardTools.NewFixedCard(2, 7);
            old._cardInfoDictionary.Remove("name");
            old._cardInfoDictionary.Remove("subName");
            cards.Add(foreign);
            cards.Add(old);

            Util.CardTools.CardListValidation("test");

            Assert.DoesNotContain(foreign, cards);
            // Six cards remain: the foreign card is gone and the old card is kept.
            Assert.Equal(6, cards.Count);
            Assert.Equal(10007, old._cardInfoDictionary["name"]);
            Assert.Equal(10107, old._cardInfoDictionary["subName"]);
            using var saved = File.OpenRead(Path.Combine(SaveFolder, "tb_card_00.dat"));
            var savedCards = (List<Card>)new BinaryFormatter().Deserialize(saved);
            Assert.Equal(6, savedCards.Count);
            Assert.All(savedCards, c => Assert.Equal(DataManager.ApplicationID, c._applicationID));
            // Index 5 is the old card, added last, which now has its sub name again in the saved
            // list.
            Assert.True(savedCards[5]._cardInfoDictionary.ContainsKey("subName"));
            Assert.True(File.Exists(Path.Combine(SaveFolder, "tb_discarded_00.dat")));
        }
    }
}
