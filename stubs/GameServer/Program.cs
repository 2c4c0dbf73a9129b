// Stands for the game's server: answers the endpoints of Lib.Server.Solravio on 127.0.0.1, state in memory.
using System;
using System.Collections.Specialized;
using System.Globalization;
using System.Net;
using System.Text;
using System.Web;

namespace GameServer
{
    /// <summary>
    /// Usage: GameServer [port] [--coupon CODE=PRODUCT]...
    /// The port defaults to 5080. Every request is answered with plain text, status 200, in the
    /// formats ServerManager_Solravio reads; only the last segment of the path is looked at, so
    /// any host and path prefix reach the same endpoint. /test/... is for tests only.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            int port = 5080;
            GameState state = new GameState();

            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--coupon" && i + 1 < args.Length)
                {
                    string[] pair = args[++i].Split('=');
                    int product;
                    if (pair.Length != 2 || !int.TryParse(pair[1], NumberStyles.Integer, CultureInfo.InvariantCulture, out product) || !state.AddCoupon(pair[0], product))
                    {
                        Console.Error.WriteLine("bad coupon: " + args[i] + " (expected CODE=PRODUCT)");
                        return 2;
                    }
                }
                else if (!int.TryParse(args[i], NumberStyles.Integer, CultureInfo.InvariantCulture, out port) || port <= 0 || port > 65535)
                {
                    Console.Error.WriteLine("usage: GameServer [port] [--coupon CODE=PRODUCT]...");
                    return 2;
                }
            }

            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            Console.WriteLine("Game server stand-in listening on http://127.0.0.1:" + port + "/");

            // One request at a time, so the state needs no locks.
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                string answer;
                int status = 200;

                try
                {
                    NameValueCollection query = HttpUtility.ParseQueryString(context.Request.Url.Query);
                    answer = Route(state, context.Request.Url.AbsolutePath, query);
                    if (answer == null)
                    {
                        status = 404;
                        answer = string.Empty;
                    }
                }
                catch (Exception e)
                {
                    Console.Error.WriteLine(e);
                    status = 500;
                    answer = string.Empty;
                }

                Console.WriteLine(context.Request.Url.PathAndQuery + " -> " + answer.TrimEnd('\n'));

                byte[] body = Encoding.UTF8.GetBytes(answer);
                context.Response.StatusCode = status;
                context.Response.ContentType = "text/plain; charset=utf-8";
                context.Response.ContentLength64 = body.Length;
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }
        }

        private static string Route(GameState state, string path, NameValueCollection q)
        {
            string lower = path.ToLowerInvariant();

            if (lower.StartsWith("/test/", StringComparison.Ordinal))
            {
                switch (lower)
                {
                    case "/test/pay": return state.MarkPaid(q["transactionID"]);
                    case "/test/coupon": return state.AddCoupon(q["code"], Int(q["productID"])) ? "1" : GameState.BadRequest;
                    case "/test/item": return state.AddItem(Int(q["textNo"]), Int(q["productID"]), q["hours"] == null ? 24 : Int(q["hours"]));
                    case "/test/endseason": return state.EndSeason();
                    default: return null;
                }
            }

            string name = lower.Substring(lower.LastIndexOf('/') + 1);
            string userNumber = q["userNumber"];
            string clientKey = q["clientKey"];

            switch (name)
            {
                case "register.php": return state.Register();
                case "getuser.php": return state.GetUser(userNumber, clientKey);
                case "chdup.php": return state.CheckDupID(q["userID"]);
                case "updateuser.php": return state.UpdateUser(userNumber, clientKey, q["userID"]);
                case "gettime.php": return state.Time();
                case "getuserleaderboard.php": return state.Ranking(userNumber, clientKey);
                case "getrewardlist.php": return state.RewardList();
                case "checkreward.php": return state.CheckReward(userNumber, clientKey);
                case "updatereward.php": return state.UpdateReward(userNumber, clientKey, Int(q["userRewardLogID"]));
                case "uploadscore.php":
                    return state.UploadScore(userNumber, clientKey, Int(q["score"]),
                        new[] { Int(q["level"]), Int(q["cardNo"]), Int(q["colorNo"]), Int(q["skill1No"]), Int(q["skill2No"]) });
                case "getbricks.php": return state.Bricks(userNumber, clientKey);
                case "hardpurchase.php": return state.HardPurchase(userNumber, clientKey, q["transactionID"], Int(q["productID"]));
                case "softpurchase.php": return state.SoftPurchase(userNumber, clientKey, Int(q["productID"]));
                case "log.php": return state.Log(userNumber, clientKey, q["time"]);
                case "getcouponitem.php": return state.Coupon(userNumber, clientKey, q["coupon"]);
                case "getdailyrewardlist.php": return state.DailyRewardList();
                case "getdailyreward.php": return state.DailyReward(userNumber, clientKey);
                case "gettimerestricteditem.php": return state.TimeRestrictedItems(userNumber, clientKey);
                default: return null;
            }
        }

        /// <summary>
        /// A missing or unreadable number reads as -1, which no endpoint accepts.
        /// </summary>
        private static int Int(string value)
        {
            int number;
            return int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out number) ? number : -1;
        }
    }
}
