// The config download server: a small static file server on 127.0.0.1 that serves Config.data,
// the zip of the config tables, as the game's config server would. Part of the start (stands in for that server).
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace UnityPlayer
{
    public class ConfigServer : IDisposable
    {
        readonly HttpListener m_Listener = new HttpListener();
        readonly string m_Folder;
        public readonly string Url;

        public ConfigServer(string folder)
        {
            m_Folder = folder;
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Url = "http://127.0.0.1:" + port + "/";
            m_Listener.Prefixes.Add(Url);
            m_Listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        /// <summary>The zip of every file in the folder, entries named by file name.</summary>
        public byte[] Zip(out DateTime lastModified)
        {
            var files = Directory.GetFiles(m_Folder).OrderBy(f => f, StringComparer.Ordinal).ToArray();
            lastModified = files.Length == 0 ? DateTime.UtcNow : files.Max(f => File.GetLastWriteTimeUtc(f));
            using (var ms = new MemoryStream())
            {
                using (var zip = new ZipArchive(ms, ZipArchiveMode.Create, true))
                    foreach (string f in files)
                        using (Stream s = zip.CreateEntry(Path.GetFileName(f)).Open())
                        {
                            byte[] data = File.ReadAllBytes(f);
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

        public void Dispose()
        {
            try { m_Listener.Stop(); m_Listener.Close(); } catch (Exception) { }
        }
    }
}
