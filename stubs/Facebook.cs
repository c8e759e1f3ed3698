// Stand-in for the Facebook SDK (FB, FBResult, Facebook.MiniJSON): a sign-in SERVICE stand-in.
// Init and Login succeed at once; a feed post is answered with JSON built from the post, as the
// service answers a posted share. MiniJSON hands on to System.Text.Json.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using UnityEngine;

public class FBResult
{
	public string Error { get; internal set; }
	public string Text { get; internal set; }
}

public static class FB
{
	static int posts;
	public static bool IsInitialized { get; private set; }
	public static bool IsLoggedIn { get; private set; }

	public static void Init(Action onInitComplete, Action<bool> onHideUnity)
	{
		IsInitialized = true;
		onInitComplete?.Invoke();
	}

	public static void Login(string scope, Action<FBResult> callback)
	{
		IsLoggedIn = true;
		callback?.Invoke(new FBResult { Text = JsonSerializer.Serialize(new Dictionary<string, object> { ["is_logged_in"] = true, ["scope"] = scope }) });
	}

	public static void Feed(string toId, string link, string linkName, string linkCaption, string linkDescription,
		string picture, string mediaSource, string actionName, string actionLink, string reference,
		Dictionary<string, string[]> properties, Action<FBResult> callback)
	{
		var post = new Dictionary<string, object> { ["id"] = "post_" + (++posts), ["link"] = link, ["name"] = linkName, ["description"] = linkDescription, ["picture"] = picture };
		Engine.Log("FB feed post: " + linkName + " " + link);
		callback?.Invoke(new FBResult { Text = JsonSerializer.Serialize(post) });
	}
}

namespace Facebook.MiniJSON
{
	public static class Json
	{
		/// <summary>An object becomes a Dictionary&lt;string, object&gt;, an array a List&lt;object&gt;; bad JSON gives null.</summary>
		public static object Deserialize(string json)
		{
			if (json == null) return null;
			try
			{
				using (var doc = JsonDocument.Parse(json)) return Convert(doc.RootElement);
			}
			catch (JsonException) { return null; }
		}

		static object Convert(JsonElement e)
		{
			switch (e.ValueKind)
			{
				case JsonValueKind.Object: return e.EnumerateObject().ToDictionary(p => p.Name, p => Convert(p.Value));
				case JsonValueKind.Array: return e.EnumerateArray().Select(Convert).ToList();
				case JsonValueKind.String: return e.GetString();
				case JsonValueKind.Number: return e.TryGetInt64(out long l) ? (object)l : e.GetDouble();
				case JsonValueKind.True: return true;
				case JsonValueKind.False: return false;
				default: return null;
			}
		}
	}
}
