using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Talbedex;

// The environment variable FIZ_SERVER_URL names the server that takes the place of the URL's scheme and host;
// without it no outside host is contacted and the request fails as it does without a network.
public class WebRequest {
	public const string kServerUrlVariable = "FIZ_SERVER_URL";

	private static readonly HttpClient _client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

	private readonly object _lock = new object();
	private List<Action> _finished = new List<Action>();
	private List<Task> _running = new List<Task>();
	private bool _pumping;

	private WebRequest() {}

	public static WebRequest Instance { get { return Singleton<WebRequest>.Instance; } }

	public void Send(string url, Action<string> onSuccess, Action<string> onFailure) {
		Send(url, null, onSuccess, onFailure);
	}

	public void Send(string url, Dictionary<string, string> form, Action<string> onSuccess, Action<string> onFailure) {
		// Hooked once, on the first Send, so every callback runs from FizMain's update rather than
		// on a task continuation.
		if (!_pumping) {
			FizMain.Instance.onUpdate += DeliverFinished;
			_pumping = true;
		}

		string server = Environment.GetEnvironmentVariable(kServerUrlVariable);
		if (string.IsNullOrEmpty(server)) {
			// Even this immediate failure waits for the next update, like any other answer.
			Finish(onFailure, "Could not resolve host: no server configured (" + kServerUrlVariable + ")");
			return;
		}

		Uri uri = new Uri(url);
		string target = server.TrimEnd('/') + uri.PathAndQuery;
		Log.Info("WebRequest: " + target);

		var task = form == null ? _client.GetAsync(target) : _client.PostAsync(target, new FormUrlEncodedContent(form));
		_running.Add(task.ContinueWith(t => {
			if (t.IsFaulted || t.IsCanceled) {
				Finish(onFailure, t.IsFaulted ? t.Exception.GetBaseException().Message : "Request canceled");
				return;
			}

			HttpResponseMessage response = t.Result;
			string text = response.Content.ReadAsStringAsync().Result;
			if (response.IsSuccessStatusCode)
				Finish(onSuccess, text);
			else
				Finish(onFailure, string.Format("{0} {1}", (int)response.StatusCode, response.ReasonPhrase));
		}));
	}

	private void Finish(Action<string> callback, string text) {
		// A null callback drops the answer.
		if (callback == null)
			return;

		lock (_lock) {
			_finished.Add(() => callback(text));
		}
	}

	private void DeliverFinished() {
		// the host's frames run faster than the network: the frame after a request waits for its answer
		Task.WaitAll(_running.ToArray());
		_running.Clear();

		List<Action> ready;
		lock (_lock) {
			if (_finished.Count == 0)
				return;

			// The list is swapped under the lock, so callbacks run outside it. Answers finishing
			// meanwhile go to the new list for the next update.
			ready = _finished;
			_finished = new List<Action>();
		}

		foreach (Action a in ready)
			a();
	}
}
