/*
 * Static helpers for opening a link and for plain HTTP GET and POST calls that use JSON via
 * Newtonsoft.Json. Each WebClient call is synchronous and blocks the calling thread until the
 * response arrives. Response bytes are decoded as UTF-8, and every failure is rethrown as a
 * general Exception with the original one kept as its inner exception.
 */
using Newtonsoft.Json;
using System;
using System.Net;
using System.Text;
using UnityEngine;
namespace Assets.Sdk.Source.Utility
{
	public static class WebCallsManager
	{
		public static void OpenUri(string uri)
		{
			try
			{
				Application.OpenURL(uri);
			}
			catch (Exception ex)
			{
				// The original error is kept as the inner exception, so its details stay available
				// to the caller.
				throw new Exception("Failed to open uri", ex);
			}
		}

		public static T ServiceGetObject<T>(string uri)
		{
			using (WebClient webClient = new WebClient())
			{
				try
				{
					byte[] data = webClient.DownloadData(uri);
					// The whole body is decoded as UTF-8 and then deserialized into T.
					return JsonConvert.DeserializeObject<T>(Encoding.UTF8.GetString(data));
				}
				catch (Exception ex)
				{
					throw new Exception("Failed to get service response", ex);
				}
			}
		}

		public static string ServiceGetString(string uri)
		{
			using (WebClient webClient = new WebClient())
			{
				try
				{
					byte[] data = webClient.DownloadData(uri);
					return Encoding.UTF8.GetString(data);
				}
				catch (Exception ex)
				{
					throw new Exception("Failed to get service response", ex);
				}
			}
		}

		public static string ServicePost(UnityEngine.Object obj, string uri)
		{
			try
			{
				// Serializing happens inside the try block, so a serialization failure is also
				// reported as a service failure.
				string text = JsonConvert.SerializeObject(obj);
				using (WebClient webClient = new WebClient())
				{
					// Sends the body as UTF-8 JSON, and the server's reply is returned as a
					// string.
					webClient.Headers[HttpRequestHeader.ContentType] = "application/json";
					webClient.Encoding = Encoding.UTF8;
					return webClient.UploadString(uri, "POST", text);
				}
			}
			catch (Exception ex)
			{
				throw new Exception("Failed to get service response", ex);
			}
		}
	}
}
