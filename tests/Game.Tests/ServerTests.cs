using System.Collections.Generic;
using System.IO;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The server jobs through ServerManager_Solravio against the stand-in server, driven as the
    /// game's screens drive them: start the job, run frames while its _is... flag is up, then read
    /// what the game keeps. The server lives for the whole class, so each test uses its own user
    /// IDs, coupons and transactions.
    /// </summary>
    public class ServerTests : GameTest, IClassFixture<ServerFixture>
    {
        private readonly ServerFixture _server;

        public ServerTests(ServerFixture server)
        {
            _server = server;
            // The game's first start makes this folder before the player's server data is saved.
            Directory.CreateDirectory(SaveFolder + Lib.Dir._openPath);
        }

        private static ServerManager_Solravio Server
        {
            get { return ServerManager_Solravio.Instance; }
        }

        private static void Register()
        {
            Server.Register();
            RunUntil(() => !Server._isRegistering);
            Assert.True(PlayerInfo_Solravio.IsRegistered);
        }

        private static bool CheckDupID(string userID)
        {
            Server.CheckDupID(userID);
            RunUntil(() => !Server._isCheckingDupID);
            return Server._isGenuineID;
        }

        private static bool UpdateUserID(string userID)
        {
            Server.UpdateUserID(userID);
            RunUntil(() => !Server._isUpdatingUserID);
            return Server._isUpdateUserIDSuccess;
        }

        private static bool HardPurchase(string transactionID)
        {
            Server.DoHardPurchase(transactionID, BricksManager.Instance.HardPurchaseID(Lib.Str._25BricksPack));
            RunUntil(() => !Server._isDoingHardPurchase);
            return Server._isDoHardPurchaseSuccess;
        }

        private static bool SoftPurchase(string productID)
        {
            BricksManager.Instance.SoftPurchaseStart(productID);
            RunUntil(() => !BricksManager.Instance._onSoftPurchase);
            return BricksManager.Instance._isSoftPurchaseSuccess;
        }

        private static int Coupon(string code)
        {
            Server.GetCoupon(code);
            RunUntil(() => !Server._isGettingCoupon);
            return Server._couponIntOutput;
        }

        [Fact]
        public void ARegisteredPlayerSetsAUserIDThatASecondPlayerCannotTake()
        {
            Register();
            Assert.True(CheckDupID("pioneer"));
            Assert.True(UpdateUserID("pioneer"));
            Assert.Equal("pioneer", PlayerInfo_Solravio.UserID);

            // A second device: new server data, registered on the same server.
            PlayerInfo_Solravio.RestartPlayerServerInfoData("test");
            Register();
            Assert.False(CheckDupID("pioneer"));
            Assert.False(UpdateUserID("pioneer"));
            Assert.Equal(string.Empty, PlayerInfo_Solravio.UserID);
        }

        [Fact]
        public void AHardPurchaseCreditsItsBricksOnceAndOnlyWhenPaid()
        {
            Register();
            Assert.False(HardPurchase("hard-1"));
            Assert.Equal(0, BricksManager.CurrentBricks);

            Assert.Equal("1", _server.Call("/test/pay?transactionID=hard-1"));
            Assert.True(HardPurchase("hard-1"));
            Assert.Equal(25, BricksManager.CurrentBricks);
            Assert.False(HardPurchase("hard-1"));
        }

        [Fact]
        public void ASoftPurchaseTakesItsPriceAndIsRefusedWhenBricksAreShort()
        {
            Register();
            _server.Call("/test/pay?transactionID=soft-1");
            Assert.True(HardPurchase("soft-1"));

            Assert.True(SoftPurchase(Lib.Str._1key));
            Assert.Equal(10, BricksManager.CurrentBricks);
            Assert.False(SoftPurchase(Lib.Str._1key));

            // The server kept the balance: a fresh fetch, as at the game's start, reads it back.
            BricksManager.SetBricks("test", 0);
            Server.GetBricksBalance();
            RunUntil(() => !Server._isGettingBricksBalance);
            Assert.True(Server._isGetBricksBalanceSuccess);
            Assert.Equal(10, BricksManager.CurrentBricks);
        }

        [Fact]
        public void ACouponGivesItsProductOnceThenIsRefused()
        {
            Register();
            Assert.Equal("1", _server.Call("/test/coupon?code=SPRING&productID=41"));

            Assert.Equal(41, Coupon("SPRING"));
            Assert.Equal(-20, Coupon("SPRING"));
            Assert.Equal(-60, Coupon("AUTUMN"));

            // A brick product's bricks are credited by the server as it hands the code out.
            Assert.Equal("1", _server.Call("/test/coupon?code=BRICKS&productID=4"));
            Assert.Equal(4, Coupon("BRICKS"));
            Assert.Equal(-20, Coupon("BRICKS"));
            Server.GetBricksBalance();
            RunUntil(() => !Server._isGettingBricksBalance);
            Assert.Equal(100, BricksManager.CurrentBricks);
        }

        [Fact]
        public void AnUploadedScoreReachesTheRanking()
        {
            Register();
            Assert.True(UpdateUserID("scorer"));

            Server.UpdateScore(new List<string> { "1234", "3", "2", "1", "5", "6" });
            RunUntil(() => !Server._isUpdatingScore);
            Assert.Equal(1234, GarneTixLeaderboard.PlayerHighData._score);

            Server.GetRanking();
            RunUntil(() => !Server._isGettingRanking);
            Leaderboard_UserData row = Assert.Single(GarneTixLeaderboard.HighUserDataList, r => r._nickname == "scorer");
            Assert.Equal(new[] { 1234, 3, 2, 1, 5, 6 }, new[] { row._score, row._level, row._imgNo, row._colorNo, row._skill1No, row._skill2No });
            Assert.Single(GarneTixLeaderboard.TotalUserDataList, r => r._nickname == "scorer" && r._score == 1234);
        }
    }
}
