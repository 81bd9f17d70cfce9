/*
 * Provides the shared fixture for the StandInServer collection. xUnit creates one
 * StandInServerFixture for every class marked with that collection. It starts an HTTP server on
 * port 18457 over the output's data folder and an SMTP receiver on port 18458 that writes mails
 * into data/mail, and it disposes both after the collection's last test. xUnit does not run tests
 * of one collection in parallel, so the classes can edit shared feed and cache files. TempFolder
 * gives a test a unique temporary path and deletes it recursively on dispose.
 */
using System;
using System.IO;
using Xunit;

namespace Bellabex.Modules.Tests
{
    /// <summary>
    /// Starts the stand-in server and its SMTP receiver on the ports that App.config points the modules at.
    /// </summary>
    public class StandInServerFixture : IDisposable
    {
        /// <summary>
        /// This must name the same port the constructor passes to the server.
        /// </summary>
        public const string BaseUrl = "http://127.0.0.1:18457";
        public static readonly string MailFolder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "mail");
        private readonly StandInServer.Server _server;
        private readonly StandInServer.SmtpReceiver _smtp;

        public StandInServerFixture()
        {
            _server = new StandInServer.Server(18457, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data"));
            _server.Start();
            _smtp = new StandInServer.SmtpReceiver(18458, MailFolder);
            _smtp.Start();
        }

        public void Dispose()
        {
            _server.Dispose();
            _smtp.Dispose();
        }
    }

    /// <summary>
    /// The class has no members. The attribute and the ICollectionFixture interface are all xUnit
    /// needs.
    /// </summary>
    [CollectionDefinition("StandInServer")]
    public class StandInServerCollection : ICollectionFixture<StandInServerFixture>
    {
    }

    public sealed class TempFolder : IDisposable
    {
        /// <summary>
        /// Each instance gets a new GUID-based path, but the directory itself is not created here.
        /// </summary>
        public string Path { get; } = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "bellabex-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            // The existence check lets Dispose run even when the test never created the folder.
            if (Directory.Exists(Path))
                Directory.Delete(Path, true);
        }
    }
}
