/*
 * Drives the card shop and the merge screen through their managers, panels and pop-ups, and checks
 * coins, the card list and the saved card file afterwards. Each test builds only the scene objects
 * its manager needs: Scene() for the shared root, Pack for a shop tile, MergePanels for the merge
 * screen's panel tree. It then either clicks the way NGUI would or calls the manager's button
 * methods directly. Engine frames run between steps so that Start methods, pop-ups and the draw
 * can finish.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>The card draw as CardManager runs it and the merge as MergeManager runs it.</summary>
    public class CardTests : GameTest
    {
        public CardTests()
        {
            // Every test starts from market data restarted under the "test" key, the same key the
            // coin changes below use.
            MarketManager.RestartMarketData("test");
        }

        /// <summary>A card pack tile of the card scene.</summary>
        internal static NGUICard_CardPack Pack(int level, int amount, int price)
        {
            // AddChild with a null parent places the tile copy at the scene root. The fields set
            // below take the place of what the shop screen would give the tile.
            var pack = NGUITools.AddChild(null, Resources.Load("Prefabs/NGUI/container_CardPack") as GameObject).GetComponent<NGUICard_CardPack>();
            pack._currencyType = (int)Lib.Enum.Currency.Coin;
            pack._currencyAmount = price;
            pack._cardLevel = level;
            pack._cardAmount = amount;
            pack._isActive = true;
            return pack;
        }

        /// <summary>The merge scene's three panels, as their scripts look them up.</summary>
        internal static void MergePanels()
        {
            // Each panel's script is added last, after the objects under its path exist.
            Add("card_Panel/card_ScrollView", typeof(UIScrollView));
            Add("card_Panel/card_ScrollView/card_Grid", typeof(UIGrid));
            Add("card_Panel", typeof(NGUIMerge_CardPanel));

            var cardView = Resources.Load("Prefabs/NGUI/container_Card") as GameObject;
            foreach (string slot in new[] { "mergeCards_Container/selectedCard1_Button", "mergeCards_Container/selectedCard2_Button",
                "materialCards_Container/card1", "materialCards_Container/card2", "materialCards_Container/card3" })
            {
                // For "mergeCards_Container/selectedCard1_Button" this creates
                // select_Panel/mergeCards_Container and puts a copy of the card view in it,
                // renamed selectedCard1_Button. The first two slots hold the merged pair and the
                // other three hold the materials.
                NGUITools.AddChild(Add("select_Panel/" + slot.Split('/')[0]), cardView).name = slot.Split('/')[1];
            }
            Add("select_Panel", typeof(NGUIMerge_SelectPanel));

            Add("merge_Panel/infoArea_Container/infoIndicator_Sprite", typeof(UISprite), typeof(TweenAlpha), typeof(TweenScale));
            Add("merge_Panel/infoArea_Container", typeof(UIWidget), typeof(NGUIMerge_InfoArea));
            Add("merge_Panel/mergeInfo_Container/percent_Container/percentCnt_Label", typeof(UILabel));
            Add("merge_Panel/mergeInfo_Container/name_Container/mainName_Label", typeof(UILabel), typeof(NGUILabel_Localization));
            Add("merge_Panel/mergeInfo_Container/name_Container/subName_Label", typeof(UILabel), typeof(NGUILabel_Localization));
            const string skills = "merge_Panel/mergeInfo_Container/skills_Container/";
            // Four skill rows, skill0 to skill3, each with a sprite and a localised label.
            for (int i = 0; i < 4; i++)
            {
                Add(skills + "skill" + i + "_Sprite", typeof(UISprite));
                Add(skills + "skillLabels_Container/skill" + i + "_Label", typeof(UILabel), typeof(NGUILabel_Localization));
            }
            Add(skills + "skillLabels_Container/info_Label", typeof(UILabel), typeof(NGUILabel_Localization));
            Add("merge_Panel", typeof(NGUIMerge_MergePanel));
        }

        /// <summary>The merge scene: its panels and the manager.</summary>
        static MergeManager MergeScene()
        {
            Scene();
            MergePanels();
            MergeManager manager = MergeManager.Instance;
            // Two frames give the panels and the manager time to run their Start methods before
            // the test picks cards.
            Engine.RunFrames(2);
            return manager;
        }

        [Fact]
        public void CardPack_DrawsItsCardsForCoins_AndTakesNothingWithoutEnough()
        {
            MarketManager.ChangeCoin("test", 500);
            List<Card> cards = DataManager.SavedCardList;
            Scene();
            _ = CardManager.Instance;
            NGUICard_CardPack pack = Pack(CardManager.CardLevel.Rare, 5, 300);
            // One step lets the tile start before it is clicked.
            Engine.Step();

            pack.OnClick();
            RunUntil(() => GameObject.Find("popUp_CardPack") != null);
            Engine.Step();
            Click("popUp_CardPack/yes_Button");
            // The list starts with five cards, so ten means the pack's five were added; the draw
            // gets up to 60 frames.
            RunUntil(() => cards.Count == 10, 60);

            // 500 coins minus the price of 300.
            Assert.Equal(200, MarketManager.SavedCoin);
            // Skip(5) checks only the newly drawn cards, which may be of level 2, 3, 4 or 9 for
            // this pack.
            Assert.All(cards.Skip(5), c => Assert.Contains(c._cardInfoDictionary["level"], new[] { 2, 3, 4, 9 }));
            Assert.Equal(10, DataTests.Saved<List<Card>>(SaveFolder, "tb_card_00.dat").Count);
            NoErrors();

            // The first pop-up has to close before the tile is clicked again.
            RunUntil(() => GameObject.Find("popUp_CardPack") == null);
            pack.OnClick();
            RunUntil(() => GameObject.Find("popUp_CardPack") != null);
            Engine.Step();
            Click("popUp_CardPack/yes_Button");
            // With 200 coins left, short of the 300 price, an info pop-up appears instead, and the
            // coins and cards stay as they were.
            RunUntil(() => GameObject.Find("popUp_Info") != null, 60);
            Assert.Equal(200, MarketManager.SavedCoin);
            Assert.Equal(10, cards.Count);
        }

        [Fact]
        public void CardPack_GivesTheCardLevelsItsOddsAllow()
        {
            List<Card> cards = DataManager.SavedCardList;
            Scene();
            CardManager manager = CardManager.Instance;
            var allowed = new Dictionary<int, int[]>
            {
                { CardManager.CardLevel.Normal, new[] { 1, 2 } },
                { CardManager.CardLevel.First, new[] { 2, 3, 4, 9 } },
                { CardManager.CardLevel.Second, new[] { 3, 4, 5 } },
            };
            foreach (var pack in allowed)
            {
                // The price is 0, so the coin balance never limits the twenty draws.
                manager._SelectedCardPack = Pack(pack.Key, 5, 0);
                for (int draw = 0; draw < 4; draw++)
                {
                    int before = cards.Count;
                    // PickConfirmed is called directly, skipping the confirmation pop-up, and each
                    // call adds five cards.
                    manager.PickConfirmed();
                    RunUntil(() => cards.Count == before + 5, 60);
                    Assert.All(cards.Skip(before), c => Assert.Contains(c._cardInfoDictionary["level"], pack.Value));
                }
            }
            // The normal pack draws from the normal cards and skills only.
            Assert.All(cards.Skip(5).Take(20), c => Assert.InRange(c._cardInfoDictionary["cardNo"], 10001, 10010));
            // After the five starting cards, the first twenty are the Normal pack's four draws,
            // the first entry added to the dictionary.
            Assert.All(cards.Skip(5).Take(20), c => Assert.Empty(c._skillNoArray.Intersect(new[] { 30007, 30008, 30009 })));
        }

        [Fact]
        public void Merge_SpendsTheCardsAndCoinsWhetherTheRollSucceedsOrFails()
        {
            MarketManager.ChangeCoin("test", 1000);
            List<Card> cards = DataManager.SavedCardList;
            // Twenty pairs, 40 cards in all: a level-1 card with skill 30001 as the father and one
            // with 30002 as the mother.
            for (int i = 0; i < 20; i++) cards.AddRange(new[] { Util.CardTools.NewFixedCard(1, 1), Util.CardTools.NewFixedCard(1, 2) });
            MergeManager manager = MergeScene();
            bool succeeded = false, failed = false;
            // The roll is random, so merging repeats until both a success and a failure have been
            // seen, or the mothers run out. The assert after the loop fails if either outcome
            // never came.
            while (!(succeeded && failed) && cards.Count(c => c._skillNoArray[0] == 30002) > 0)
            {
                Card father = cards.First(c => c._skillNoArray[0] == 30001), mother = cards.First(c => c._skillNoArray[0] == 30002);
                int count = cards.Count, coins = MarketManager.SavedCoin;
                manager.CardButton(father);
                manager.CardButton(mother);
                manager.MergeButton();
                Engine.Step();
                Click("popUp_Info/yes_Button");

                // A merge of two level-1 cards costs 20 coins whatever the roll gives.
                Assert.Equal(coins - 20, MarketManager.SavedCoin);
                Assert.DoesNotContain(father, cards);
                Assert.DoesNotContain(mother, cards);
                Card made = cards.Last();
                // On success both cards go and one level-2 card is added, so the count drops by
                // one. On failure it drops by two.
                if (cards.Count == count - 1)
                {
                    succeeded = true;
                    Assert.Equal(2, made._cardInfoDictionary["level"]);
                    Assert.Equal(10001, made._cardInfoDictionary["name"]);
                }
                else
                {
                    failed = true;
                    Assert.Equal(count - 2, cards.Count);
                }
                Assert.Equal(cards.Count, DataTests.Saved<List<Card>>(SaveFolder, "tb_card_00.dat").Count);
                Assert.NotNull(GameObject.Find("effect_MergeCard"));
                // Up to 120 frames for the result pop-up to close before the next pair is picked.
                RunUntil(() => GameObject.Find("popUp_Info") == null, 120);
            }
            Assert.True(succeeded && failed);
            NoErrors();
        }

        [Fact]
        public void SuperMerge_OfACardWithOneSkillAlreadySpecial_KeepsItsSkills()
        {
            // 2500 coins, exactly the cost of a level-5 merge, as the percent test shows.
            MarketManager.ChangeCoin("test", 2500);
            Card card = Util.CardTools.NewFixedCard(5, 1), super = Util.CardTools.SuperSkillCard();
            // The card's first skill becomes special and its second slot is emptied, the case
            // under test.
            card._skillNoArray[0] = Util.CardTools.ToSpecialSkill(card._skillNoArray[0]);
            card._skillNoArray[1] = 0;
            DataManager.SavedCardList.AddRange(new[] { card, super });
            MergeManager manager = MergeScene();

            manager.CardButton(card);
            manager.CardButton(super);
            manager.MergeButton();
            Engine.Step();
            Click("popUp_Info/yes_Button");

            Assert.Equal(new[] { 30101, 0 }, DataManager.SavedCardList.Last()._skillNoArray);
            Assert.DoesNotContain(super, DataManager.SavedCardList);
            NoErrors();
        }

        [Fact]
        public void MergePanel_PercentAndCostFollowTheLevelsOfTheChosenCards()
        {
            Card[] level1 = Enumerable.Range(1, 4).Select(i => Util.CardTools.NewFixedCard(1, i)).ToArray();
            Card[] level5 = Enumerable.Range(1, 3).Select(i => Util.CardTools.NewFixedCard(5, i)).ToArray();
            Card super = Util.CardTools.SuperSkillCard();
            Card[] others = { Util.CardTools.NewFixedCard(2, 1), Util.CardTools.NewFixedCard(3, 1), Util.CardTools.NewFixedCard(4, 1) };
            DataManager.SavedCardList.AddRange(level1.Concat(level5).Concat(others).Append(super));
            MergeManager manager = MergeScene();
            NGUIMerge_MergePanel panel = manager._MergePanel;

            (int, int) Chosen(params Card[] chosen)
            {
                // Clears the earlier choice, so each call measures only the cards given.
                manager.ResetAllPanels();
                foreach (Card card in chosen) manager.CardButton(card);
                return (panel._mergePercent, panel._mergeCost);
            }

            // One level-1 card gives 20 percent, each further level-1 card adds 20, and the cost
            // stays 20. Four cards fill the father, the mother and two material slots, giving 80.
            Assert.Equal((20, 20), Chosen(level1[0]));
            Assert.Equal((40, 20), Chosen(level1[0], level1[1]));
            Assert.Equal((80, 20), Chosen(level1[0], level1[1], level1[2], level1[3]));
            // The cost follows the level: 100 at level 2, 500 at level 3, 2500 at level 4 and
            // level 5.
            Assert.Equal((20, 100), Chosen(others[0]));
            Assert.Equal((20, 500), Chosen(others[1]));
            Assert.Equal((20, 2500), Chosen(others[2]));
            Assert.Equal((100, 2500), Chosen(level5[0], level5[1]));
            // At 100 no material is taken.
            Assert.Equal((100, 2500), Chosen(level5[0], level5[1], level5[2]));
            // The third level-5 card did not go into the first material slot.
            Assert.Null(manager._SelectPanel._MaterialCardArray[0]);
            Assert.Equal((100, 2500), Chosen(level5[0], super));
            // The super-skill card is taken as the mother, and the pair still gives 100 percent at
            // 2500.
            Assert.Same(super, manager._SelectPanel._Mother);
        }
    }
}
