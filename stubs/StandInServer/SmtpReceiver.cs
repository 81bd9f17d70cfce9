// Stand-in for the kiosk's mail provider, for runs and tests on this machine only: a plain SMTP
// receiver on 127.0.0.1 that accepts every message and writes it to a folder, one .eml file per
// message, with its envelope sender and recipients (Bcc included) as the first header lines.
// It delivers nothing and asks for no authentication.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace StandInServer
{
    public class SmtpReceiver : IDisposable
    {
        private readonly TcpListener _listener;
        private readonly string _mailFolder;

        public SmtpReceiver(int port, string mailFolder)
        {
            _listener = new TcpListener(IPAddress.Loopback, port);
            _mailFolder = mailFolder;
        }

        public void Start()
        {
            Directory.CreateDirectory(_mailFolder);
            _listener.Start();
            new Thread(Listen) { IsBackground = true }.Start();
        }

        public void Dispose()
        {
            _listener.Stop();
        }

        private void Listen()
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = _listener.AcceptTcpClient();
                }
                catch (Exception)
                {
                    return;
                }
                ThreadPool.QueueUserWorkItem(_ => Session(client));
            }
        }

        private void Session(TcpClient client)
        {
            using (client)
            using (var stream = client.GetStream())
            using (var reader = new StreamReader(stream, Encoding.ASCII))
            using (var writer = new StreamWriter(stream, Encoding.ASCII) { NewLine = "\r\n", AutoFlush = true })
            {
                string from = null;
                var to = new List<string>();
                writer.WriteLine("220 127.0.0.1 stand-in SMTP receiver");
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    var verb = line.Split(' ')[0].ToUpperInvariant();
                    if (verb == "EHLO" || verb == "HELO" || verb == "NOOP")
                        writer.WriteLine("250 OK");
                    else if (verb == "MAIL")
                    {
                        from = Address(line);
                        to.Clear();
                        writer.WriteLine("250 OK");
                    }
                    else if (verb == "RCPT")
                    {
                        to.Add(Address(line));
                        writer.WriteLine("250 OK");
                    }
                    else if (verb == "RSET")
                    {
                        from = null;
                        to.Clear();
                        writer.WriteLine("250 OK");
                    }
                    else if (verb == "DATA")
                    {
                        // DATA is accepted even before any MAIL or RCPT, with the envelope lines
                        // then left empty, where a standard SMTP server answers 503 for the bad
                        // command sequence.
                        writer.WriteLine("354 End data with <CR><LF>.<CR><LF>");
                        var message = new StringBuilder();
                        message.Append("X-Envelope-From: " + from + "\r\n");
                        message.Append("X-Envelope-To: " + string.Join(", ", to) + "\r\n");
                        while ((line = reader.ReadLine()) != null && line != ".")
                            message.Append((line.StartsWith("..") ? line.Substring(1) : line) + "\r\n");
                        // The sender and recipients are not cleared after the message is written,
                        // so a second DATA in the same session reuses them, unlike SMTP, where
                        // each transaction ends with its data.
                        File.WriteAllText(Path.Combine(_mailFolder, DateTime.UtcNow.ToString("yyyyMMddHHmmssfff") + "-" + Guid.NewGuid().ToString("N") + ".eml"), message.ToString());
                        writer.WriteLine("250 OK: written");
                    }
                    else if (verb == "QUIT")
                    {
                        writer.WriteLine("221 Bye");
                        return;
                    }
                    else
                        writer.WriteLine("502 Command not implemented");
                }
            }
        }

        private static string Address(string line)
        {
            var start = line.IndexOf('<');
            var end = line.IndexOf('>');
            return start >= 0 && end > start ? line.Substring(start + 1, end - start - 1) : line.Substring(line.IndexOf(':') + 1).Trim();
        }
    }
}
