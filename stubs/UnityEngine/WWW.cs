// Stands in for UnityEngine.WWW: a real HTTP GET on a background task; GAME_SERVER_URL redirects every request.
using System;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction
    {
        static readonly HttpClient s_Client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
        static string s_ServerUrl;
        internal static int s_InFlight;

        volatile bool m_IsDone;
        string m_Text = "";

        static WWW()
        {
            Configure();
        }

        public WWW(string url)
        {
            string target = Redirect(url);
            Interlocked.Increment(ref s_InFlight);
            Task.Run(() => Fetch(target));
        }

        public bool isDone => m_IsDone;

        /// <summary>The body as text; empty until the request is done.</summary>
        public string text => m_IsDone ? m_Text : "";

        public override bool keepWaiting => !m_IsDone;

        public static string EscapeURL(string s) => WebUtility.UrlEncode(s);

        internal static void Configure()
        {
            s_ServerUrl = Environment.GetEnvironmentVariable("GAME_SERVER_URL");
        }

        // Replaces scheme, host and port with those of GAME_SERVER_URL when it is set.
        static string Redirect(string address)
        {
            if (string.IsNullOrEmpty(s_ServerUrl) || !Uri.TryCreate(address, UriKind.Absolute, out Uri original)) return address;
            var server = new Uri(s_ServerUrl);
            return server.GetLeftPart(UriPartial.Authority) + original.PathAndQuery + original.Fragment;
        }

        async Task Fetch(string address)
        {
            try
            {
                using (HttpResponseMessage response = await s_Client.GetAsync(address))
                {
                    m_Text = await response.Content.ReadAsStringAsync();
                }
            }
            catch (Exception)
            {
                // A failed request is done with no text, as the callers check.
            }
            finally
            {
                m_IsDone = true;
                Interlocked.Decrement(ref s_InFlight);
            }
        }
    }
}
