using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading;

namespace Game.Tests
{
    /// <summary>
    /// Runs the stand-in game server as its own process on a free loopback port for one test class,
    /// and points the game at it through GAME_SERVER_URL, which the engine reads when it boots.
    /// </summary>
    public sealed class ServerFixture : IDisposable
    {
        private readonly Process _process;
        private readonly HttpClient _client = new HttpClient();
        private readonly string _url;

        public ServerFixture()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();

            ProcessStartInfo start = new ProcessStartInfo("dotnet")
            {
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                UseShellExecute = false,
            };
            start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "GameServer.dll"));
            start.ArgumentList.Add(port.ToString());

            // Both streams are read to the end, so the server never blocks on a full pipe.
            ManualResetEventSlim listening = new ManualResetEventSlim();
            _process = new Process { StartInfo = start };
            _process.OutputDataReceived += (sender, e) => { if (e.Data != null && e.Data.Contains("listening")) listening.Set(); };
            _process.ErrorDataReceived += (sender, e) => { };
            _process.Start();
            _process.BeginOutputReadLine();
            _process.BeginErrorReadLine();

            if (!listening.Wait(TimeSpan.FromSeconds(30)))
            {
                Dispose();
                throw new InvalidOperationException("the game server did not start on port " + port);
            }

            _url = "http://127.0.0.1:" + port;
            Environment.SetEnvironmentVariable("GAME_SERVER_URL", _url);
        }

        /// <summary>A tests-only request (/test/...); the answer is the server's text.</summary>
        public string Call(string pathAndQuery)
        {
            return _client.GetStringAsync(_url + pathAndQuery).GetAwaiter().GetResult();
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("GAME_SERVER_URL", null);
            _client.Dispose();
            if (!_process.HasExited)
            {
                _process.Kill(true);
                _process.WaitForExit();
            }
            _process.Dispose();
        }
    }
}
