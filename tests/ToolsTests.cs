/*
 * Tests for the loading spinner, blinking text alpha, colour swing effect and web call helpers:
 * each test builds GameObjects, advances frames through the inherited Run helper and asserts on
 * the resulting rotation, colour or reply; the web test serves requests from a local HttpListener.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Assets.Sdk.Source.Utility;
using Assets.TurboRaceFury.Source.Tools;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
	public class ToolsTests : Play
	{
		[Fact]
		public void SpinnerTurnsClockwiseAtItsSpeed()
		{
			GameObject spinner = new GameObject("Spinner");
			spinner.AddComponent<LoadingSpinner>().LoadingSpinnerImage = spinner.AddComponent<Image>();

			Run(10);

			// 330 degrees is the same as -30, a negative z turn, checked to one decimal place.
			Assert.Equal(330f, spinner.transform.eulerAngles.z, 1);
		}

		[Fact]
		public void TextAlphaSwingsAndLeavesEmptyOrDisabledTextAlone()
		{
			Text Blinking(string content, bool enabled)
			{
				GameObject label = new GameObject(content);
				Text text = label.AddComponent<Text>();
				text.text = content;
				text.enabled = enabled;
				label.AddComponent<TextAlpha>();
				return text;
			}
			// The empty and disabled labels serve as controls whose alpha must stay at 1.
			Text live = Blinking("Press start", true), empty = Blinking("", true), disabled = Blinking("Paused", false);

			// Three quarter-second steps give alpha 0.5, then 1, then 0.5 again.
			Run(1, 0.25f);
			Assert.Equal(0.5f, live.color.a);
			Run(1, 0.25f);
			Assert.Equal(1f, live.color.a);
			Run(1, 0.25f);
			Assert.Equal(0.5f, live.color.a);
			Assert.Equal((1f, 1f), (empty.color.a, disabled.color.a));
		}

		[Fact]
		public void ColorEffectSwingsBetweenItsColours()
		{
			GameObject button = new GameObject("Button");
			// The object stays inactive while fields are set, since Unity defers Awake and
			// OnEnable on an inactive object until it is activated.
			button.SetActive(false);
			ColorEffect effect = button.AddComponent<ColorEffect>();
			effect.Graphic = button.AddComponent<Image>();
			effect.StartColor = new Color(0f, 0f, 0f, 1f);
			effect.EndColor = new Color(1f, 1f, 1f, 1f);
			effect.Frequency = 0.5f;
			button.SetActive(true);

			Run(2, 0.5f);
			Assert.Equal(0.5f, effect.Graphic.color.r);
			Run(2, 0.5f);
			Assert.Equal(1f, effect.Graphic.color.r);
			Run(4, 0.5f);
			Assert.Equal(0f, effect.Graphic.color.r);
		}

		[Fact]
		public void WebCallsGetPostOpenAndWrapFailures()
		{
			// Binding to port 0 lets the OS pick a free port; the probe is stopped so HttpListener
			// can take it.
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			string uri = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
			probe.Stop();
			using (HttpListener server = new HttpListener())
			{
				server.Prefixes.Add(uri);
				server.Start();
				Task.Run(() =>
				{
					// Exactly three requests are served, one for each call below.
					for (int i = 0; i < 3; i++)
					{
						HttpListenerContext call = server.GetContext();
						string body = new StreamReader(call.Request.InputStream).ReadToEnd();
						// POST replies echo content type and body, so the assertion checks how the
						// asset was serialized.
						byte[] reply = Encoding.UTF8.GetBytes(call.Request.HttpMethod == "POST" ? call.Request.ContentType + " " + body : "{\"name\":\"Nürburg\"}");
						call.Response.OutputStream.Write(reply, 0, reply.Length);
						call.Response.Close();
					}
				});

				Assert.Equal("{\"name\":\"Nürburg\"}", WebCallsManager.ServiceGetString(uri));
				Assert.Equal("Nürburg", WebCallsManager.ServiceGetObject<Dictionary<string, string>>(uri)["name"]);
				Assert.Equal("application/json {\"name\":\"PersistentData\"}", WebCallsManager.ServicePost(Resources.Load("SmartAssets/PersistentData"), uri));
			}

			// The server is disposed by now, so the call fails and the WebException arrives
			// wrapped.
			Exception failure = Assert.Throws<Exception>(() => WebCallsManager.ServiceGetString(uri));
			Assert.IsType<WebException>(failure.InnerException);
			WebCallsManager.OpenUri("https://example.com/store");
			Assert.Contains("Application.OpenURL https://example.com/store", Log);
		}
	}
}
