using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Newtonsoft.Json.Linq;
using Xunit;

namespace QuavaBex.Tests
{
    /// <summary>
    /// Starts the authentication server stand-in with the sample users on a free loopback port and
    /// points the dialog's settings file (C:\Obsato.json in the working directory) at it. Codes the
    /// server delivers are read from its outbox.
    /// </summary>
    public sealed class AuthServerFixture : IDisposable
    {
        public const string SettingsFile = "C:\\Obsato.json";

        private readonly StringWriter outbox = new StringWriter();
        private readonly int port;
        private AuthServer.Server server;

        public AuthServerFixture()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            server = new AuthServer.Server("users.json", outbox);
            server.Start(port);
            WriteSettings(port);
        }

        /// <summary>Starts the server again from the sample users, forgetting what earlier tests changed
        /// (a grid PIN set through the dialog).</summary>
        public void Restart()
        {
            server.Stop();
            server = new AuthServer.Server("users.json", outbox);
            server.Start(port);
        }

        public static void WriteSettings(int port)
        {
            JObject settings = JObject.Parse(File.ReadAllText("Obsato.json"));
            settings["ServerURL"] = "http://127.0.0.1:" + port;
            File.WriteAllText(SettingsFile, settings.ToString());
        }

        /// <summary>A field of the newest outbox line of that kind for that user, e.g. ("OTP", "voice", "code").</summary>
        public string Delivered(string kind, string user, string field)
        {
            string line = outbox.ToString().Split('\n')
                .Last(l => l.StartsWith(kind + " ") && l.Contains(" user=" + user + " "));
            return line.Split(' ').Single(f => f.StartsWith(field + "=")).Substring(field.Length + 1).Trim();
        }

        public void Dispose()
        {
            server.Stop();
            File.Delete(SettingsFile);
        }
    }

    [CollectionDefinition("AuthServer")]
    public class AuthServerCollection : ICollectionFixture<AuthServerFixture>
    {
    }
}
