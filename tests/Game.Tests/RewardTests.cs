using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class RewardTests : GameTest
    {
        // 100 coins, 2 hearts, 1 key and 1 level-1 card, by Util.Other's reward types.
        private static readonly Dictionary<int, int> Rewards = new Dictionary<int, int> { { 0, 100 }, { 10, 2 }, { 11, 1 }, { 1, 1 } };

        private static int[] Wallet()
        {
            return new[] { MarketManager.SavedCoin, MarketManager.SavedHeart, MarketManager.SavedKey, DataManager.SavedCardList.Count };
        }

        /// <summary>Opens the popup as the mail box does, lets it fade in, presses OK and runs until it has closed.</summary>
        private static void OpenAndClose(bool isGive)
        {
            GameObject panel = new GameObject("popUp_Panel");
            NGUIPopUp_RewardInfo popUp = Util.OtherNGUI.RewardInfoPopUp(panel, 50043, Rewards, isGive);
            RunUntil(() => popUp._isActive, 120);

            popUp.gameObject.SendMessage("OnClick");
            RunUntil(() => popUp == null, 120);
            Engine.RunFrames(30);
        }

        [Fact]
        public void GivenRewardsReachTheWalletAndTheCardListOnce()
        {
            int[] before = Wallet();

            OpenAndClose(true);

            Assert.Equal(new[] { before[0] + 100, before[1] + 2, before[2] + 1, before[3] + 1 }, Wallet());
        }

        [Fact]
        public void InfoPopUpCreditsNothing()
        {
            int[] before = Wallet();

            OpenAndClose(false);

            Assert.Equal(before, Wallet());
        }
    }
}
