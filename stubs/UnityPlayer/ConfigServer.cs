// The config download server: a small static file server on 127.0.0.1 that serves Config.data,
// the zip of the config tables, as the game's config server would; and the publisher's feedback server, which
// takes the error reports and the players' feedback that the game posts and prints them. Part of the start (stands
// in for those servers).
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace UnityPlayer
{
    public class ConfigServer : IDisposable
    {
        readonly HttpListener m_Listener = new HttpListener();
        readonly string m_Folder;
        readonly TextWriter m_Out;
        readonly DateTime m_Started = DateTime.UtcNow;
        public readonly string Url;

        /// <summary>The feedback posts (ClientMessage and UserCommit of LoginInfo) come to these paths of this server.</summary>
        static readonly string[] FeedbackPaths = { "ClientMessage", "UserCommit" };

        public ConfigServer(string folder, TextWriter output = null)
        {
            m_Folder = folder;
            m_Out = output == null ? null : TextWriter.Synchronized(output);
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Url = "http://127.0.0.1:" + port + "/";
            m_Listener.Prefixes.Add(Url);
            m_Listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        /// <summary>The zip of every file in the folder, entries named by file name; LoginInfo gets the rows that point its
        /// feedback URLs at this server (so the zip is new each time a server starts).</summary>
        public byte[] Zip(out DateTime lastModified)
        {
            var files = Directory.GetFiles(m_Folder).OrderBy(f => f, StringComparer.Ordinal).ToArray();
            lastModified = files.Select(f => File.GetLastWriteTimeUtc(f)).Concat(new[] { m_Started }).Max();
            using (var ms = new MemoryStream())
            {
                using (var zip = new ZipArchive(ms, ZipArchiveMode.Create, true))
                    foreach (string f in files)
                        using (Stream s = zip.CreateEntry(Path.GetFileName(f)).Open())
                        {
                            byte[] data = File.ReadAllBytes(f);
                            if (Path.GetFileName(f) == "LoginInfo.csv")
                                data = data.Concat(Encoding.UTF8.GetBytes(string.Concat(FeedbackPaths.Select(p => p + "," + Url + p + "\r\n")))).ToArray();
                            s.Write(data, 0, data.Length);
                        }
                return ms.ToArray();
            }
        }

        void Serve()
        {
            while (m_Listener.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = m_Listener.GetContext(); }
                catch (Exception) { return; }
                try
                {
                    if (ctx.Request.HttpMethod == "POST" && FeedbackPaths.Contains(ctx.Request.Url.AbsolutePath.TrimStart('/')))
                    {
                        Feedback(ctx.Request);
                        continue;
                    }
                    if (ctx.Request.Url.AbsolutePath != "/Config.data")
                    {
                        ctx.Response.StatusCode = 404;
                        continue;
                    }
                    DateTime modified;
                    byte[] body = Zip(out modified);
                    ctx.Response.Headers["Last-Modified"] = modified.ToString("R");
                    ctx.Response.ContentLength64 = body.Length;
                    if (ctx.Request.HttpMethod != "HEAD") ctx.Response.OutputStream.Write(body, 0, body.Length);
                }
                catch (Exception) { }
                finally { try { ctx.Response.Close(); } catch (Exception) { } }
            }
        }

        /// <summary>Prints a post: its path and its form fields, one "name=value" each.</summary>
        void Feedback(HttpListenerRequest request)
        {
            string body;
            using (var reader = new StreamReader(request.InputStream, Encoding.UTF8)) body = reader.ReadToEnd();
            var fields = body.Split('&', StringSplitOptions.RemoveEmptyEntries).Select(Uri.UnescapeDataString);
            if (m_Out != null) m_Out.WriteLine("feedback server got " + request.Url.AbsolutePath.TrimStart('/') + ": " + string.Join(" ", fields));
        }

        public void Dispose()
        {
            try { m_Listener.Stop(); m_Listener.Close(); } catch (Exception) { }
        }
    }
}
