// Stand-in for the game's web server: answers fiz/php/messageAndroid.php (the news line) and fiz/php/promo.php (promo codes) on 127.0.0.1 only.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using System.Web;
using MetaFiz;

namespace FizServer
{
	/// <summary>
	/// Serves the news line and the promo codes of its data file (server.txt) until disposed.
	/// </summary>
	public sealed class Server : IDisposable
	{
		private readonly HttpListener _listener = new HttpListener();
		private readonly Dictionary<string, int> _promoRewardIds = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
		private string _news = string.Empty;

		public Server(int port, string dataFile)
		{
			foreach (string line in File.ReadAllLines(dataFile))
			{
				string[] words = line.Split(' ', 2);
				if (words[0] == "news")
				{
					_news = words[1];
				}
				else if (words[0] == "promo")
				{
					string[] codeAndReward = words[1].Split(' ');
					_promoRewardIds[codeAndReward[0]] = int.Parse(codeAndReward[1]);
				}
			}

			_listener.Prefixes.Add(string.Format("http://127.0.0.1:{0}/", port));
			_listener.Start();
			Task.Run(Serve);
		}

		private async Task Serve()
		{
			while (_listener.IsListening)
			{
				HttpListenerContext context;
				try
				{
					context = await _listener.GetContextAsync();
				}
				catch (Exception)
				{
					return;
				}
				Answer(context);
			}
		}

		private void Answer(HttpListenerContext context)
		{
			string path = context.Request.Url.AbsolutePath;
			string text;
			if (path.EndsWith("/fiz/php/messageAndroid.php"))
			{
				text = _news;
			}
			else if (path.EndsWith("/fiz/php/promo.php"))
			{
				string form = new StreamReader(context.Request.InputStream).ReadToEnd();
				text = Promo(HttpUtility.ParseQueryString(form)["code"]);
			}
			else
			{
				context.Response.StatusCode = 404;
				text = "Not found";
			}
			Console.WriteLine("{0} {1} -> {2}", context.Request.HttpMethod, context.Request.Url.PathAndQuery, context.Response.StatusCode);

			byte[] body = Encoding.UTF8.GetBytes(text);
			context.Response.ContentType = "text/plain; charset=utf-8";
			context.Response.OutputStream.Write(body, 0, body.Length);
			context.Response.Close();
		}

		/// <summary>
		/// "Error: ..." for a code it doesn't know; for a known one a MetaReward pointing at the code's reward, serialized and
		/// encrypted as the game's data files are, each byte written as three decimal digits (SimpleAES.StrToByteArray).
		/// </summary>
		public string Promo(string code)
		{
			int rewardId;
			if (code == null || !_promoRewardIds.TryGetValue(code.Trim(), out rewardId))
			{
				return "Error: This code is not valid.  Please check it and try again.";
			}

			using (var ms = new MemoryStream())
			{
				MetaHelper.PFSerializer.Serialize(ms, new MetaReward { pointsToRewardId = rewardId });
				return string.Concat(new SimpleAES().EncryptBytes(ms.ToArray()).Select(b => b.ToString("D3")));
			}
		}

		public void Dispose()
		{
			_listener.Close();
		}
	}
}
