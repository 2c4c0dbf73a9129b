using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>The card draw as CardManager runs it and the merge as MergeManager runs it.</summary>
    public class CardTests : GameTest
    {
        readonly List<string> _errors = new List<string>();

        public CardTests()
        {
            Application.logMessageReceived += Collect;
            MarketManager.RestartMarketData("test");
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

        static void Click(string path) => GameObject.Find(path).SendMessage("OnClick");

        /// <summary>A card pack tile of the card scene.</summary>
        static NGUICard_CardPack Pack(int level, int amount, int price)
        {
            var pack = NGUITools.AddChild(null, Resources.Load("Prefabs/NGUI/container_CardPack") as GameObject).GetComponent<NGUICard_CardPack>();
            pack._currencyType = (int)Lib.Enum.Currency.Coin;
            pack._currencyAmount = price;
            pack._cardLevel = level;
            pack._cardAmount = amount;
            pack._isActive = true;
            return pack;
        }

        [Fact]
        public void CardPack_DrawsItsCardsForCoins_AndTakesNothingWithoutEnough()
        {
            MarketManager.ChangeCoin("test", 500);
            List<Card> cards = DataManager.SavedCardList;
            CardManager manager = CardManager.Instance;
            NGUICard_CardPack pack = Pack(CardManager.CardLevel.Rare, 5, 300);
            Engine.Step();

            pack.OnClick();
            RunUntil(() => GameObject.Find("popUp_CardPack") != null);
            Engine.Step();
            Click("popUp_CardPack/yes_Button");
            RunUntil(() => cards.Count == 10, 60);

            Assert.Equal(200, MarketManager.SavedCoin);
            Assert.All(cards.Skip(5), c => Assert.Contains(c._cardInfoDictionary["level"], new[] { 2, 3, 4, 9 }));
            Assert.Equal(10, DataTests.Saved<List<Card>>(SaveFolder, "tb_card_00.dat").Count);
            Assert.Empty(_errors);

            pack.OnClick();
            RunUntil(() => GameObject.Find("popUp_CardPack") != null);
            Engine.Step();
            Click("popUp_CardPack/yes_Button");
            RunUntil(() => GameObject.Find("popUp_Info") != null, 60);
            Assert.Equal(200, MarketManager.SavedCoin);
            Assert.Equal(10, cards.Count);
        }

        [Fact]
        public void CardPack_GivesTheCardLevelsItsOddsAllow()
        {
            List<Card> cards = DataManager.SavedCardList;
            CardManager manager = CardManager.Instance;
            var allowed = new Dictionary<int, int[]>
            {
                { CardManager.CardLevel.Normal, new[] { 1, 2 } },
                { CardManager.CardLevel.First, new[] { 2, 3, 4, 9 } },
                { CardManager.CardLevel.Second, new[] { 3, 4, 5 } },
            };
            foreach (var pack in allowed)
            {
                manager._SelectedCardPack = Pack(pack.Key, 5, 0);
                for (int draw = 0; draw < 4; draw++)
                {
                    int before = cards.Count;
                    manager.PickConfirmed();
                    RunUntil(() => cards.Count == before + 5, 60);
                    Assert.All(cards.Skip(before), c => Assert.Contains(c._cardInfoDictionary["level"], pack.Value));
                }
            }
            // The normal pack draws from the normal cards and skills only.
            Assert.All(cards.Skip(5).Take(20), c => Assert.InRange(c._cardInfoDictionary["cardNo"], 10001, 10010));
            Assert.All(cards.Skip(5).Take(20), c => Assert.DoesNotContain(c._skillNoArray[0], new[] { 30007, 30008, 30009 }));
        }
    }
}
