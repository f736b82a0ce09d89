// Stand-in for Unity's WWW/WWWForm (real HTTP through HttpClient) and AndroidJavaClass/AndroidJavaObject (calls logged) (no Unity runs here).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>> ();

		public void AddField (string fieldName, string value) => fields.Add (new KeyValuePair<string, string> (fieldName, value));
	}

	// GET, or POST of the form; sent through the proxy in http_proxy when that is set at the request.
	public class WWW
	{
		readonly Task request;
		string body = "", failure;

		public WWW (string url) : this (url, null) { }

		public WWW (string url, WWWForm form)
		{
			string proxy = Environment.GetEnvironmentVariable ("http_proxy");
			request = Task.Run (async () => {
				try {
					HttpClientHandler handler = new HttpClientHandler { UseProxy = !string.IsNullOrEmpty (proxy) };
					if (handler.UseProxy) handler.Proxy = new WebProxy (proxy);
					using HttpClient client = new HttpClient (handler) { Timeout = TimeSpan.FromSeconds (15) };
					using HttpResponseMessage response = form == null ? await client.GetAsync (url)
						: await client.PostAsync (url, new FormUrlEncodedContent (form.fields));
					body = await response.Content.ReadAsStringAsync ();
					if (!response.IsSuccessStatusCode) failure = (int)response.StatusCode + " " + response.ReasonPhrase;
				} catch (Exception e) {
					failure = e.Message;
				}
			});
		}

		public string text => request.IsCompleted ? body : "";
		public string error => request.IsCompleted ? failure : null;

		internal void Wait () => request.Wait ();
	}

	public class AndroidJavaObject
	{
		internal readonly string className;

		public AndroidJavaObject (string className) { this.className = className; }

		static string Args (object[] args) => string.Join (", ", args.Select (a => a is AndroidJavaObject o ? o.className : a));

		/// <summary>
		/// Only logs the call here; Unity invokes the named Java method.
		/// </summary>
		public void Call (string methodName, params object[] args) => Debug.Log ("AndroidJava: " + className + "." + methodName + "(" + Args (args) + ")");

		public T Call<T> (string methodName, params object[] args)
		{
			Call (methodName, args);
			return Empty<T> (methodName);
		}

		public T CallStatic<T> (string methodName, params object[] args) => Call<T> (methodName, args);

		public T GetStatic<T> (string fieldName)
		{
			Debug.Log ("AndroidJava: " + className + "." + fieldName);
			return Empty<T> (fieldName);
		}

		/// <summary>
		/// Answers every Java call and field read: the default for most types, or a new object
		/// named after the method or field when one is asked for, where Unity returns what Java
		/// returns.
		/// </summary>
		static T Empty<T> (string name) => typeof (T) == typeof (AndroidJavaObject) ? (T)(object)new AndroidJavaObject (name) : default;
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass (string className) : base (className) { }
	}
}
