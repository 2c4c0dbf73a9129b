// Stands for the game's server data: players, bricks, scores, rewards, coupons and items, kept in memory.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace GameServer
{
    /// <summary>
    /// Answers: a single value, a comma-separated record, or rows each followed by '|' and the whole
    /// list closed by "\n" (an empty list is "\n" alone). Errors are negative numbers:
    /// -1 unknown player or wrong client key, -2 missing or bad parameter, -3 user ID taken,
    /// -4 hard purchase not paid, -5 transaction already credited, -6 too few bricks,
    /// -7 unknown product, -8 rank reward unknown or already received.
    /// Coupons: -10 no coupon given, -20 already used by this player, -30 unknown player,
    /// -60 no such coupon.
    /// </summary>
    public class GameState
    {
        public const string BadRequest = "-2";

        private const string TimeFormat = "yyyy-MM-dd HH:mm:ss";

        /// <summary>
        /// Text number for the presents sent with the daily reward: the one of the game's welcome
        /// gift (DataManager.RestartPresentList), as the server's own text is not known here.
        /// </summary>
        private const int DailyRewardTextNo = 50068;

        private class Player
        {
            public string UserNumber;
            public string ClientKey;
            public string UserID = string.Empty;
            public int Bricks;
            public int HighScore;
            public int TotalScore;
            public int[] HighCard = new int[5];
            public int[] LastCard = new int[5];
            public long HighScoreOrder;
            public int DailyRewardCount;
            public DateTime LastDailyRewardDate = DateTime.MinValue;
            public HashSet<string> UsedCoupons = new HashSet<string>();
            public HashSet<int> ReceivedItems = new HashSet<int>();
            public string LastLogTime;
            public int LogCount;
        }

        private class RewardTier
        {
            public int Type, Id, RankMin, RankMax, Reward1, Amount1, Reward2, Amount2;
        }

        private class RankReward
        {
            public int LogID, Type, Rank;
            public string UserNumber;
            public RewardTier Tier;
            public bool Received;
        }

        private class Item
        {
            public int Id, TextNo, ProductID;
            public DateTime Start, End;
        }

        private readonly Dictionary<string, Player> _players = new Dictionary<string, Player>();
        private int _lastUserNumber;
        private long _scoreOrder;

        private readonly HashSet<string> _paidTransactions = new HashSet<string>();
        private readonly Dictionary<string, string> _creditedTransactions = new Dictionary<string, string>();

        private readonly Dictionary<string, int> _coupons = new Dictionary<string, int>();

        private readonly List<RankReward> _rankRewards = new List<RankReward>();
        private int _lastRewardLogID;

        private readonly List<Item> _items = new List<Item>();

        private DateTime _seasonStart;
        private DateTime _seasonEnd;

        /// <summary>
        /// Bricks credited by a hard purchase, by server product code (amount plus bonus of the
        /// store's brick packs).
        /// </summary>
        private static readonly Dictionary<int, int> HardProducts = new Dictionary<int, int>
        {
            { 19, 25 }, { 20, 140 }, { 21, 570 }, { 22, 1450 }, { 23, 3100 },
        };

        /// <summary>
        /// Price in bricks by server product code: the store's coin packs, key and hearts; the
        /// deluxe card packs (31, 32) and infinite hearts (9) have prices chosen for this stand-in.
        /// </summary>
        private static readonly Dictionary<int, int> SoftProducts = new Dictionary<int, int>
        {
            { 24, 25 }, { 25, 125 }, { 26, 500 }, { 27, 1250 }, { 28, 2500 },
            { 31, 30 }, { 32, 140 }, { 64, 15 }, { 65, 5 }, { 66, 20 }, { 9, 50 },
        };

        /// <summary>
        /// Rank rewards per board (1 high score, 2 total score): coins (code 41) and super cards
        /// (code 40).
        /// </summary>
        private static readonly RewardTier[] RewardTiers =
        {
            new RewardTier { Type = 1, Id = 1, RankMin = 1, RankMax = 1, Reward1 = 41, Amount1 = 5000, Reward2 = 40, Amount2 = 3 },
            new RewardTier { Type = 1, Id = 2, RankMin = 2, RankMax = 10, Reward1 = 41, Amount1 = 3000, Reward2 = 40, Amount2 = 2 },
            new RewardTier { Type = 1, Id = 3, RankMin = 11, RankMax = 30, Reward1 = 41, Amount1 = 1000, Reward2 = 40, Amount2 = 1 },
            new RewardTier { Type = 2, Id = 4, RankMin = 1, RankMax = 1, Reward1 = 41, Amount1 = 5000, Reward2 = 40, Amount2 = 3 },
            new RewardTier { Type = 2, Id = 5, RankMin = 2, RankMax = 10, Reward1 = 41, Amount1 = 3000, Reward2 = 40, Amount2 = 2 },
            new RewardTier { Type = 2, Id = 6, RankMin = 11, RankMax = 30, Reward1 = 41, Amount1 = 1000, Reward2 = 40, Amount2 = 1 },
        };

        /// <summary>
        /// Seven days of daily rewards as server product codes, each code once.
        /// </summary>
        private static readonly int[] DailyRewards = { 41, 68, 42, 12, 43, 40, 44 };

        private const int RankingRows = 30;

        /// <summary>
        /// The product the game counts as bricks (BricksManager.ServerProductID: type 12, 100
        /// bricks); the server credits them itself when it hands the product out. A rank reward
        /// gives its own amount of the product's kind instead.
        /// </summary>
        private const int BricksProduct = 4;
        private const int BricksProductAmount = 100;

        private static void Hand(Player player, int productID, int amount = BricksProductAmount)
        {
            if (productID == BricksProduct) player.Bricks += amount;
        }

        public GameState()
        {
            _seasonStart = Now();
            _seasonEnd = _seasonStart.AddDays(7);
        }

        /// <summary>
        /// Server time is Central European (UTC+1), as the game's DataManager.CetDateTimeNow.
        /// </summary>
        private static DateTime Now()
        {
            DateTime now = DateTime.UtcNow.AddHours(1);
            return new DateTime(now.Year, now.Month, now.Day, now.Hour, now.Minute, now.Second);
        }

        private static string Format(DateTime time)
        {
            return time.ToString(TimeFormat, CultureInfo.InvariantCulture);
        }

        private static string Rows(IEnumerable<string> rows)
        {
            StringBuilder builder = new StringBuilder();
            foreach (string row in rows)
            {
                builder.Append(row).Append('|');
            }
            return builder.Append('\n').ToString();
        }

        private Player Find(string userNumber, string clientKey)
        {
            Player player;
            if (userNumber != null && _players.TryGetValue(userNumber, out player) && player.ClientKey == clientKey)
            {
                return player;
            }
            return null;
        }

        #region Account
        public string Register()
        {
            Player player = new Player
            {
                UserNumber = (++_lastUserNumber).ToString(CultureInfo.InvariantCulture),
                ClientKey = Convert.ToHexString(RandomNumberGenerator.GetBytes(16)).ToLowerInvariant(),
            };
            _players.Add(player.UserNumber, player);
            return player.UserNumber + "," + player.ClientKey;
        }

        public string GetUser(string userNumber, string clientKey)
        {
            Player player = Find(userNumber, clientKey);
            return player == null ? "-1" : player.UserNumber + "," + player.UserID;
        }

        /// <summary>
        /// An ID is 1 to 16 characters without separators, spaces or a leading '-'.
        /// </summary>
        private static bool IsValidID(string userID)
        {
            return !string.IsNullOrEmpty(userID) && userID.Length <= 16 && !userID.StartsWith("-", StringComparison.Ordinal)
                && userID.All(c => !char.IsWhiteSpace(c) && !char.IsControl(c) && c != ',' && c != '|');
        }

        private bool IsTaken(string userID)
        {
            return _players.Values.Any(p => string.Equals(p.UserID, userID, StringComparison.OrdinalIgnoreCase));
        }

        public string CheckDupID(string userID)
        {
            if (!IsValidID(userID)) return BadRequest;
            return IsTaken(userID) ? "0" : "1";
        }

        public string UpdateUser(string userNumber, string clientKey, string userID)
        {
            Player player = Find(userNumber, clientKey);
            if (player == null) return "-1";
            if (!IsValidID(userID)) return BadRequest;
            if (string.Equals(player.UserID, userID, StringComparison.OrdinalIgnoreCase)) return "1";
            if (IsTaken(userID)) return "-3";

            player.UserID = userID;
            return "1";
        }
        #endregion

        public string Time()
        {
            return Format(Now());
        }

        #region Ranking
        private static string UserRow(int tag, int rank, Player player, int score, int[] card)
        {
            return string.Join(",", new[] { tag, rank }.Select(n => n.ToString(CultureInfo.InvariantCulture))
                .Concat(new[] { player.UserID })
                .Concat(new[] { score }.Concat(card).Select(n => n.ToString(CultureInfo.InvariantCulture))));
        }

        private List<Player> HighBoard()
        {
            return _players.Values.Where(p => p.HighScore > 0 && p.UserID.Length > 0)
                .OrderByDescending(p => p.HighScore).ThenBy(p => p.HighScoreOrder).ToList();
        }

        private List<Player> TotalBoard()
        {
            return _players.Values.Where(p => p.TotalScore > 0 && p.UserID.Length > 0)
                .OrderByDescending(p => p.TotalScore).ThenBy(p => p.HighScoreOrder).ToList();
        }

        /// <summary>
        /// Rows tagged 0 (high board), 1 (the player on it), 2 (total board), 3 (the player on it)
        /// and 4 (season start and end at fields 9 and 10).
        /// </summary>
        public string Ranking(string userNumber, string clientKey)
        {
            Player me = Find(userNumber, clientKey);
            List<string> rows = new List<string>();
            List<Player> high = HighBoard();
            List<Player> total = TotalBoard();

            for (int i = 0; i < high.Count && i < RankingRows; i++) rows.Add(UserRow(0, i + 1, high[i], high[i].HighScore, high[i].HighCard));
            if (me != null && high.Contains(me)) rows.Add(UserRow(1, high.IndexOf(me) + 1, me, me.HighScore, me.HighCard));
            for (int i = 0; i < total.Count && i < RankingRows; i++) rows.Add(UserRow(2, i + 1, total[i], total[i].TotalScore, total[i].LastCard));
            if (me != null && total.Contains(me)) rows.Add(UserRow(3, total.IndexOf(me) + 1, me, me.TotalScore, me.LastCard));
            rows.Add("4,0,season,0,0,0,0,0,0," + Format(_seasonStart) + "," + Format(_seasonEnd));

            return Rows(rows);
        }

        /// <summary>
        /// The answer is "highScore,totalScore" of the season. Only a player with a user ID has a
        /// place on the boards.
        /// </summary>
        public string UploadScore(string userNumber, string clientKey, int score, int[] card)
        {
            Player player = Find(userNumber, clientKey);
            if (player == null) return "-1";
            if (score < 0 || player.UserID.Length == 0 || card.Any(n => n < 0)) return BadRequest;

            player.TotalScore += score;
            player.LastCard = card;
            if (score > player.HighScore)
            {
                player.HighScore = score;
                player.HighCard = card;
                player.HighScoreOrder = ++_scoreOrder;
            }
            return player.HighScore + "," + player.TotalScore;
        }

        /// <summary>
        /// Rows "type,tierID,rankMin,rankMax,reward1,amount1,reward2,amount2".
        /// </summary>
        public string RewardList()
        {
            return Rows(RewardTiers.Select(t => string.Join(",", t.Type, t.Id, t.RankMin, t.RankMax, t.Reward1, t.Amount1, t.Reward2, t.Amount2)));
        }

        /// <summary>
        /// Rows "logID,userNumber,type,rank,rankMin,rankMax,reward1,amount1,reward2,amount2" for the
        /// rank rewards the player has not received.
        /// </summary>
        public string CheckReward(string userNumber, string clientKey)
        {
            Player player = Find(userNumber, clientKey);
            if (player == null) return "-1";

            return Rows(_rankRewards.Where(r => r.UserNumber == player.UserNumber && !r.Received)
                .Select(r => string.Join(",", r.LogID, r.UserNumber, r.Type, r.Rank, r.Tier.RankMin, r.Tier.RankMax, r.Tier.Reward1, r.Tier.Amount1, r.Tier.Reward2, r.Tier.Amount2)));
        }

        public string UpdateReward(string userNumber, string clientKey, int userRewardLogID)
        {
            Player player = Find(userNumber, clientKey);
            if (player == null) return "-1";

            RankReward reward = _rankRewards.FirstOrDefault(r => r.LogID == userRewardLogID && r.UserNumber == player.UserNumber);
            if (reward == null || reward.Received) return "-8";

            reward.Received = true;
            Hand(player, reward.Tier.Reward1, reward.Tier.Amount1);
            Hand(player, reward.Tier.Reward2, reward.Tier.Amount2);
            return "1";
        }

        /// <summary>
        /// Test call: closes the season, gives each ranked player the rank rewards of both boards,
        /// clears the scores and starts the next season. The answer is the number of rewards given.
        /// </summary>
        public string EndSeason()
        {
            int given = 0;
            List<Player>[] boards = { HighBoard(), TotalBoard() };

            for (int type = 1; type <= 2; type++)
            {
                List<Player> board = boards[type - 1];
                for (int i = 0; i < board.Count; i++)
                {
                    RewardTier tier = RewardTiers.FirstOrDefault(t => t.Type == type && t.RankMin <= i + 1 && i + 1 <= t.RankMax);
                    if (tier == null) continue;

                    _rankRewards.Add(new RankReward { LogID = ++_lastRewardLogID, UserNumber = board[i].UserNumber, Type = type, Rank = i + 1, Tier = tier });
                    given++;
                }
            }

            foreach (Player player in _players.Values)
            {
                player.HighScore = 0;
                player.TotalScore = 0;
            }

            _seasonStart = Now();
            _seasonEnd = _seasonStart.AddDays(7);
            return given.ToString(CultureInfo.InvariantCulture);
        }
        #endregion

        #region Bricks
        public string Bricks(string userNumber, string clientKey)
        {
            Player player = Find(userNumber, clientKey);
            return player == null ? "-1" : player.Bricks.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Test call: marks a store transaction paid, as a receipt check would find it.
        /// </summary>
        public string MarkPaid(string transactionID)
        {
            if (string.IsNullOrEmpty(transactionID)) return BadRequest;
            _paidTransactions.Add(transactionID);
            return "1";
        }

        /// <summary>
        /// Credits the product's bricks once for a paid transaction; the answer is the new balance.
        /// </summary>
        public string HardPurchase(string userNumber, string clientKey, string transactionID, int productID)
        {
            Player player = Find(userNumber, clientKey);
            if (player == null) return "-1";
            if (string.IsNullOrEmpty(transactionID)) return BadRequest;
            int bricks;
            if (!HardProducts.TryGetValue(productID, out bricks)) return "-7";
            if (!_paidTransactions.Contains(transactionID)) return "-4";
            if (_creditedTransactions.ContainsKey(transactionID)) return "-5";

            _creditedTransactions.Add(transactionID, player.UserNumber);
            player.Bricks += bricks;
            return player.Bricks.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Takes the product's price in bricks; the answer is the new balance.
        /// </summary>
        public string SoftPurchase(string userNumber, string clientKey, int productID)
        {
            Player player = Find(userNumber, clientKey);
            if (player == null) return "-1";
            int price;
            if (!SoftProducts.TryGetValue(productID, out price)) return "-7";
            if (player.Bricks < price) return "-6";

            player.Bricks -= price;
            return player.Bricks.ToString(CultureInfo.InvariantCulture);
        }
        #endregion

        public string Log(string userNumber, string clientKey, string time)
        {
            Player player = Find(userNumber, clientKey);
            if (player == null) return "-1";
            if (string.IsNullOrEmpty(time)) return BadRequest;

            player.LastLogTime = time;
            player.LogCount++;
            return "1";
        }

        #region Coupons, daily rewards, items
        /// <summary>
        /// A coupon gives a server product code; codes are matched as typed.
        /// </summary>
        public bool AddCoupon(string code, int productID)
        {
            if (string.IsNullOrEmpty(code) || productID <= 0) return false;
            _coupons[code] = productID;
            return true;
        }

        public string Coupon(string userNumber, string clientKey, string code)
        {
            if (string.IsNullOrEmpty(code)) return "-10";
            Player player = Find(userNumber, clientKey);
            if (player == null) return "-30";
            int productID;
            if (!_coupons.TryGetValue(code, out productID)) return "-60";
            if (!player.UsedCoupons.Add(code)) return "-20";

            Hand(player, productID);
            return productID.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Rows "day,productID".
        /// </summary>
        public string DailyRewardList()
        {
            return Rows(DailyRewards.Select((product, i) => (i + 1) + "," + product));
        }

        /// <summary>
        /// Once per server day: the answer is "productID,textNo" of the next reward in the list;
        /// 0 when today's reward was given already.
        /// </summary>
        public string DailyReward(string userNumber, string clientKey)
        {
            Player player = Find(userNumber, clientKey);
            if (player == null) return "-1";

            DateTime today = Now().Date;
            if (player.LastDailyRewardDate == today) return "0";

            int product = DailyRewards[player.DailyRewardCount % DailyRewards.Length];
            player.DailyRewardCount++;
            player.LastDailyRewardDate = today;
            Hand(player, product);
            return product + "," + DailyRewardTextNo;
        }

        /// <summary>
        /// Test call: an item every player receives once while it lasts (hours from now).
        /// </summary>
        public string AddItem(int textNo, int productID, int hours)
        {
            if (textNo <= 0 || productID <= 0 || hours <= 0) return BadRequest;

            Item item = new Item { Id = _items.Count + 1, TextNo = textNo, ProductID = productID, Start = Now() };
            item.End = item.Start.AddHours(hours);
            _items.Add(item);
            return item.Id.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Rows "textNo,productID" of the items of the moment the player has not received; they
        /// count as received once sent.
        /// </summary>
        public string TimeRestrictedItems(string userNumber, string clientKey)
        {
            Player player = Find(userNumber, clientKey);
            if (player == null) return "-1";

            DateTime now = Now();
            List<Item> items = _items.Where(i => i.Start <= now && now < i.End && !player.ReceivedItems.Contains(i.Id)).ToList();
            foreach (Item item in items)
            {
                player.ReceivedItems.Add(item.Id);
                Hand(player, item.ProductID);
            }
            return Rows(items.Select(i => i.TextNo + "," + i.ProductID));
        }
        #endregion
    }
}
