// Stands in for the Unity engine: WWW, doing http(s) with HttpClient and file:// URLs by reading the file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public sealed class WWW : IDisposable
	{
		private static readonly HttpClient s_Client = new HttpClient();

		private readonly string m_Url;
		private volatile bool m_Done;
		private byte[] m_Bytes = new byte[0];
		private string m_Error;
		private Dictionary<string, string> m_Headers = new Dictionary<string, string>();
		private AssetBundle m_AssetBundle;

		public WWW(string url) : this(url, null, null) { }

		public WWW(string url, WWWForm form) : this(url, form.data, form.headers) { }

		public WWW(string url, byte[] postData) : this(url, postData, null) { }

		private WWW(string url, byte[] postData, Dictionary<string, string> headers)
		{
			if (url == null) throw new ArgumentNullException("url");
			m_Url = url;
			if (url.StartsWith("file://", StringComparison.OrdinalIgnoreCase)) ReadFile(url);
			else if (url.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || url.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
				Task.Run(() => Fetch(postData, headers));
			else Fail("<url> malformed");
		}

		public string url { get { return m_Url; } }
		public bool isDone { get { return m_Done; } }
		/// <summary>
		/// Only 0 or 1 here, jumping to 1 when the request finishes, unlike Unity, whose progress
		/// rises through fractions during a download.
		/// </summary>
		public float progress { get { return m_Done ? 1f : 0f; } }
		public string error { get { return m_Done ? m_Error : null; } }
		public byte[] bytes { get { return m_Done ? m_Bytes : new byte[0]; } }
		public Dictionary<string, string> responseHeaders { get { return m_Done ? m_Headers : new Dictionary<string, string>(); } }

		public string text
		{
			get
			{
				byte[] b = bytes;
				if (b.Length >= 3 && b[0] == 0xEF && b[1] == 0xBB && b[2] == 0xBF) return Encoding.UTF8.GetString(b, 3, b.Length - 3);
				return Encoding.UTF8.GetString(b);
			}
		}

		public AssetBundle assetBundle
		{
			get
			{
				if (!m_Done || m_Error != null) return null;
				if ((object)m_AssetBundle == null) m_AssetBundle = AssetBundle.FromBytes(m_Bytes, m_Url);
				return m_AssetBundle;
			}
		}

		/// <summary>
		/// The version is ignored and nothing is cached, so each call makes a fresh request, unlike
		/// Unity, which keeps the download in its cache by version and loads it from there.
		/// </summary>
		public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url); }

		/// <summary>
		/// Empty here, so a started fetch runs to its end, unlike Unity, where Dispose stops a
		/// running request.
		/// </summary>
		public void Dispose() { }

		private void ReadFile(string url)
		{
			string path = Uri.UnescapeDataString(url.Substring("file://".Length));
			if (path.Length > 2 && path[0] == '/' && path[2] == ':') path = path.Substring(1);
			try
			{
				m_Bytes = File.ReadAllBytes(path);
				m_Headers["CONTENT-LENGTH"] = m_Bytes.Length.ToString();
			}
			catch (Exception e)
			{
				m_Error = "Couldn't open file " + path + ": " + e.Message;
			}
			m_Done = true;
		}

		private async Task Fetch(byte[] postData, Dictionary<string, string> headers)
		{
			try
			{
				using (HttpRequestMessage req = new HttpRequestMessage(postData != null ? HttpMethod.Post : HttpMethod.Get, m_Url))
				{
					if (postData != null)
					{
						req.Content = new ByteArrayContent(postData);
						if (headers != null)
							foreach (KeyValuePair<string, string> h in headers) req.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
					}
					using (HttpResponseMessage resp = await s_Client.SendAsync(req).ConfigureAwait(false))
					{
						Dictionary<string, string> hs = new Dictionary<string, string>();
						hs["STATUS"] = "HTTP/" + resp.Version + " " + (int)resp.StatusCode + " " + resp.ReasonPhrase;
						foreach (KeyValuePair<string, IEnumerable<string>> h in resp.Headers) hs[h.Key.ToUpperInvariant()] = string.Join(", ", h.Value);
						foreach (KeyValuePair<string, IEnumerable<string>> h in resp.Content.Headers) hs[h.Key.ToUpperInvariant()] = string.Join(", ", h.Value);
						byte[] body = await resp.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
						m_Headers = hs;
						m_Bytes = body;
						if (!resp.IsSuccessStatusCode) m_Error = (int)resp.StatusCode + " " + resp.ReasonPhrase;
					}
				}
			}
			catch (Exception e)
			{
				m_Error = e.InnerException != null ? e.InnerException.Message : e.Message;
			}
			m_Done = true;
		}

		private void Fail(string message)
		{
			m_Error = message;
			m_Done = true;
		}
	}
}
