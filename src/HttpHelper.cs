/*
 * Sends data as a form-encoded request, using the enum member's name as the HTTP verb, and hands
 * the response body as text to the callback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using UnityEngine;

public enum MethodTypeInfo { POST }

public enum ResponseTypeInfo { TEXT }

public static class HttpHelper
{
	public static readonly HttpClient Client = new HttpClient();

	// A failed request is only logged.
	public static async void Request(string url, MethodTypeInfo method, Dictionary<string, object> data, Action<object> callback, ResponseTypeInfo responseType)
	{
		string text;
		try
		{
			// Each value is sent as its ToString(); a null value throws here and is caught and
			// logged, so the callback never runs.
			var form = new FormUrlEncodedContent(data.ToDictionary(p => p.Key, p => p.Value.ToString()));
			var response = await Client.SendAsync(new HttpRequestMessage(new HttpMethod(method.ToString()), url) { Content = form });
			text = await response.EnsureSuccessStatusCode().Content.ReadAsStringAsync();
		}
		catch (Exception e)
		{
			Debug.Log(e.Message);
			return;
		}
		callback(text);
	}
}
