using System;
using System.Net;
using System.Net.Sockets;
using ChengQuanClient.Models;
using Stubs;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Starts the stand-in server once on a free loopback port for every test that shares the static Config.
    /// </summary>
    public class ServerFixture : IDisposable
    {
        public UpStreamServer Server { get; } = new UpStreamServer();
        /// <summary>
        /// Property initializers run in declaration order, so Server and Url both exist before the
        /// constructor body starts the listener.
        /// </summary>
        public string Url { get; } = "http://127.0.0.1:" + FreePort() + "/";

        public ServerFixture() => Server.Start(Url);

        public ConfigInfo Config() => new ConfigInfo
        {
            ServerUrl = Url,
            AppId = Server.Settings.AppId,
            Key = Server.Settings.Key,
            AesKey = Server.Settings.AesKey,
            AesIv = Server.Settings.AesIv,
            NotifyUrl = "http://localhost/notify",
        };

        public static int FreePort()
        {
            // Port 0 lets the system choose an unused port; the listener is stopped at once, so
            // only the number is kept.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        public void Dispose() => Server.Stop();
    }

    [CollectionDefinition("server")]
    public class ServerCollection : ICollectionFixture<ServerFixture>
    {
    }
}
