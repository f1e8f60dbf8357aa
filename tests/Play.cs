using System;
using System.IO;
using System.Linq;
using Example;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

// The Unity stand-in's state is global, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	/// <summary>
	/// Each test starts a fresh player with the example's scenes, and reads what the scripts log.
	/// </summary>
	public abstract class Play : IDisposable
	{
		private readonly TextWriter console = Console.Out;
		private readonly StringWriter log = new StringWriter();

		protected Play()
		{
			Engine.Reset();
			PlayerPrefs.DeleteAll();
			UnityPurchasing.PaidForTests.Clear();
			Scenes.Install();
			Console.SetOut(log);
		}

		public void Dispose()
		{
			Console.SetOut(console);
		}

		protected string Log
		{
			get { return log.ToString(); }
		}

		protected int Logged(string line)
		{
			return Log.Split(Environment.NewLine).Count(l => l == line);
		}

		protected static void Run(int frames, float seconds = 0.1f)
		{
			for (int i = 0; i < frames; i++)
			{
				Engine.Frame(seconds);
			}
		}

		protected static T Find<T>() where T : UnityEngine.Object
		{
			return UnityEngine.Object.FindObjectOfType<T>();
		}
	}
}
