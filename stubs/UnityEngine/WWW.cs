// Stand-in for the Unity engine: WWW (a real HTTP GET off the main thread, or a file read for
// file:// and plain paths; yielded by coroutines until isDone).
using System;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW : IDisposable
	{
		static readonly HttpClient s_http = new HttpClient();
		readonly CancellationTokenSource m_cancel = new CancellationTokenSource();
		volatile bool m_done;
		byte[] m_bytes = new byte[0];
		string m_error;

		public WWW(string url)
		{
			this.url = url;
			if (url.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || url.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
				Task.Run(() => Get(url));
			else
			{
				string path = url.StartsWith("file://", StringComparison.OrdinalIgnoreCase) ? url.Substring(7) : url;
				if (File.Exists(path)) m_bytes = File.ReadAllBytes(path);
				else m_error = "Couldn't open file " + path;
				m_done = true;
			}
		}

		async Task Get(string address)
		{
			try
			{
				using (HttpResponseMessage r = await s_http.GetAsync(address, m_cancel.Token))
				{
					m_bytes = await r.Content.ReadAsByteArrayAsync();
					if (!r.IsSuccessStatusCode) m_error = (int)r.StatusCode + " " + r.ReasonPhrase;
				}
			}
			catch (Exception e) { m_error = e is OperationCanceledException ? "Aborted" : e.Message; }
			m_done = true;
		}

		public string url { get; private set; }
		public bool isDone { get { return m_done; } }
		public float progress { get { return m_done ? 1f : 0f; } }
		public string error { get { return m_done ? m_error : null; } }
		public byte[] bytes { get { return m_done ? m_bytes : new byte[0]; } }

		public string text
		{
			get
			{
				byte[] b = bytes;
				bool bom = b.Length >= 3 && b[0] == 0xEF && b[1] == 0xBB && b[2] == 0xBF;
				return bom ? Encoding.UTF8.GetString(b, 3, b.Length - 3) : Encoding.UTF8.GetString(b);
			}
		}

		// A downloaded bundle is a blank one (the art it would hold is missing).
		public AssetBundle assetBundle { get { return m_done && m_error == null ? new AssetBundle(Path.GetFileNameWithoutExtension(url)) : null; } }

		public void Dispose() { m_cancel.Cancel(); }
	}
}
