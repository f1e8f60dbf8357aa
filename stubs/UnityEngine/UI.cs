// Stands in for Unity (UnityEngine.UI, UnityEngine.Events and UnityEditor.Events): UI graphics and
// UnityEvent, with only the members that the game's scripts call. The inspector's wiring of an
// event is UnityEventTools.AddPersistentListener, as the editor does it.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.UI
{
	public class Graphic : MonoBehaviour
	{
		public Color color { get; set; } = new Color(1f, 1f, 1f, 1f);

		public Transform rectTransform
		{
			get { return transform; }
		}
	}

	public class MaskableGraphic : Graphic
	{
	}

	public class Text : MaskableGraphic
	{
		public string text { get; set; } = "";
	}

	public class Image : MaskableGraphic
	{
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		internal readonly List<UnityAction> persistent = new List<UnityAction>();
		private readonly List<UnityAction> runtime = new List<UnityAction>();

		public void AddListener(UnityAction call)
		{
			runtime.Add(call);
		}

		public void Invoke()
		{
			persistent.Concat(runtime).ToList().ForEach(call => call());
		}
	}
}

namespace UnityEditor.Events
{
	public static class UnityEventTools
	{
		public static void AddPersistentListener(UnityEvent unityEvent, UnityAction call)
		{
			unityEvent.persistent.Add(call);
		}
	}
}
