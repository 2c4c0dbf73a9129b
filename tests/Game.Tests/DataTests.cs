/*
 * Reads the game's XML data tables and its binary save files to check what the game writes for a
 * first play, for new cards and for an older achievement list. Rows and Int load the table rows
 * that the expected values come from. Saved reads a save file back with a BinaryFormatter.
 * FirstQuests gives the expected first quest of each achievement type that is still kept.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Xml.Linq;
using Xunit;

namespace Game.Tests
{
    /// <summary>The jobs that rest on the data files: a new player's save, new cards, the achievement list.</summary>
    public class DataTests : GameTest
    {
        /// <summary>
        /// Achievement types that the expected lists leave out.
        /// </summary>
        static readonly int[] Obsolete = { 11, 13, 15, 18, 19, 26, 29, 30 };

        static List<XElement> Rows(string data) =>
            XDocument.Load(Path.Combine(AppContext.BaseDirectory, "Resources", "Data", data + ".xml")).Root.Elements("Unit").ToList();

        static int Int(XElement row, string node) => int.Parse(row.Element(node).Value);

        /// <summary>A save file of the game, read back as a new start would read it.</summary>
        internal static T Saved<T>(string folder, string file)
        {
            using var stream = File.OpenRead(Path.Combine(folder, file));
            return (T)new BinaryFormatter().Deserialize(stream);
        }

        /// <summary>The first quest of every achievement type the game keeps, by type.</summary>
        static SortedDictionary<int, int> FirstQuests()
        {
            var first = new SortedDictionary<int, int>();
            foreach (XElement row in Rows("ACHIEVEMENT_DATA"))
            {
                // Table order decides which quest counts as first: the first row seen of each type
                // that is not obsolete. The sorted dictionary then yields its values ordered by
                // type.
                if (!Obsolete.Contains(Int(row, "TYPE")) && !first.ContainsKey(Int(row, "TYPE"))) first[Int(row, "TYPE")] = Int(row, "QUESTNO");
            }
            return first;
        }

        [Fact]
        public void FirstPlay_SavesFiveCardsTheAchievementsTheWelcomePresentAndCoins()
        {
            LogoManager.Instance.CheckFirstPlay();

            var cards = Saved<List<Card>>(SaveFolder, "tb_card_00.dat");
            // A first play saves five level-1 cards, with card numbers 10005 down to 10001 in that
            // order.
            Assert.Equal(new[] { 10005, 10004, 10003, 10002, 10001 }, cards.Select(c => c._cardInfoDictionary["cardNo"]));
            Assert.All(cards, c => Assert.Equal(1, c._cardInfoDictionary["level"]));

            var achievements = Saved<List<Achievement>>(SaveFolder, "tb_achievement_00.dat");
            Assert.Equal(FirstQuests().Values, achievements.Select(a => a._achievementInfoArray[(int)Lib.Enum.AchievementInfo.AchievementNo]));

            Present present = Assert.Single(Saved<List<Present>>(SaveFolder, "tb_present_00.dat"));
            // Elements 1 and 2 of the present's info: 0 and 500.
            Assert.Equal(new[] { 0, 500 }, present._presentInfoArray[1..3]);
            Assert.Equal("Welcome gift", present._TextId["English"]);

            // The first play also saves 150 coins in the market file.
            Assert.Equal(150, Saved<Market>(SaveFolder, "tb_market_00.dat")._MarketDictionary["coin"]);
        }

        [Fact]
        public void NewCard_TakesItsSkillValuesFromSkillDataForItsLevel()
        {
            var skills = Rows("SKILL_DATA").ToDictionary(r => Int(r, "SKILLNO"));
            for (int level = 1; level <= 5; level++)
            {
                for (int i = 0; i < 100; i++)
                {
                    // 100 cards per level, alternating the flag between true and false.
                    Card card = Util.CardTools.NewCard(level, i % 2 == 0);
                    Assert.Equal(level, card._cardInfoDictionary["level"]);
                    // A level-1 card has one skill; from level 2 on the second slot is filled too,
                    // and never with the first slot's skill.
                    Assert.Equal(level > 1, card._skillNoArray[1] != 0);
                    Assert.NotEqual(card._skillNoArray[0], card._skillNoArray[1]);
                    for (int slot = 0; slot < (level > 1 ? 2 : 1); slot++)
                    {
                        float table = float.Parse(skills[card._skillNoArray[slot]].Element("LEVEL" + level).Value, CultureInfo.InvariantCulture);
                        // The stored value minus its encryption offset must equal the table's
                        // LEVELn value, to 2 decimals. For example, 30001 at level 2 reads 3.5.
                        Assert.Equal(table, card._skillValueArray[slot] - card._encryptionFloatArray[slot], 2);
                    }
                }
            }

            // A device whose locale writes decimals with a comma reads the data's dots the same: 30001 is 3.5 at level 2.
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                // NewFixedCard(2, 1) is level 2 with skill 30001 first, whose table value is
                // written "3.5".
                Card fixedCard = Util.CardTools.NewFixedCard(2, 1);
                Assert.Equal(3.5f, fixedCard._skillValueArray[0] - fixedCard._encryptionFloatArray[0], 2);
            }
            finally
            {
                // Puts back the invariant culture, so tests that run later do not parse under the
                // German one.
                CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            }
        }

        [Fact]
        public void OldAchievementList_GainsTheNewTypesAndDropsTheObsoleteOnes()
        {
            // An older save: types 0 to 11 only (11 is obsolete now), the first one already a step along its chain.
            var old = FirstQuests().Where(q => q.Key <= 10).Select(q => q.Value).Append(Int(Rows("ACHIEVEMENT_DATA").First(r => Int(r, "TYPE") == 11), "QUESTNO"))
                .Select(Util.Achievements.Achievement).ToList();
            // The type-0 entry is swapped for the quest its ReachedAchievement value names, one
            // step further along its chain.
            old[0] = Util.Achievements.Achievement(old[0]._achievementInfoArray[(int)Lib.Enum.AchievementInfo.ReachedAchievement]);
            using (var stream = File.Create(Path.Combine(SaveFolder, "tb_achievement_00.dat"))) new BinaryFormatter().Serialize(stream, old);

            var expected = FirstQuests();
            // Type 0 is expected to keep the saved, advanced quest, and obsolete type 11 to be
            // gone.
            expected[0] = old[0]._achievementInfoArray[(int)Lib.Enum.AchievementInfo.AchievementNo];
            // Checks both the list the game loads and the file it writes back, each compared in
            // ascending quest-number order.
            Assert.Equal(expected.Values, DataManager.SavedAchievementList.Select(a => a._achievementInfoArray[(int)Lib.Enum.AchievementInfo.AchievementNo]).OrderBy(n => n));
            Assert.Equal(expected.Values, Saved<List<Achievement>>(SaveFolder, "tb_achievement_00.dat").Select(a => a._achievementInfoArray[(int)Lib.Enum.AchievementInfo.AchievementNo]).OrderBy(n => n));
        }
    }
}
