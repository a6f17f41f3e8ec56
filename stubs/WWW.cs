// Stand-in for the Unity engine: WWW, a real HTTP GET. The setting WWW_REDIRECT ("PREFIX=REPLACEMENT") points
// a URL prefix at a local server; any other address fails at once, as offline.
using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW : CustomYieldInstruction, IDisposable
	{
		static HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

		Task request;
		public byte[] bytes { get; private set; }
		public string error { get; private set; }
		public string text { get { return bytes == null ? "" : Encoding.UTF8.GetString(bytes); } }
		public bool isDone { get { return request.IsCompleted; } }

		// Frames run faster than real time here, so a coroutine yielding this waits for the request to end.
		public override bool keepWaiting { get { request.Wait(); return false; } }

		public WWW(string url)
		{
			string local = Redirect(url);
			if (local == null)
			{
				error = "offline: cannot resolve " + url;
				request = Task.CompletedTask;
			}
			else request = Get(local);
		}

		static string Redirect(string url)
		{
			string setting = Environment.GetEnvironmentVariable("WWW_REDIRECT");
			int split = setting == null ? -1 : setting.IndexOf('=');
			if (split < 0 || !url.StartsWith(setting.Substring(0, split), StringComparison.Ordinal)) return null;
			return setting.Substring(split + 1) + url.Substring(split);
		}

		async Task Get(string url)
		{
			try
			{
				HttpResponseMessage response = await client.GetAsync(url);
				bytes = await response.Content.ReadAsByteArrayAsync();
				if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
			}
			catch (Exception e) { error = e.Message; }
		}

		public void LoadImageIntoTexture(Texture2D texture)
		{
			if (error == null) texture.LoadImage(bytes);
		}

		// Nothing native to release here.
		public void Dispose() { }
	}
}
