// Stand-in for Unity's UI controls (UnityEngine.UI) and its ad service (UnityEngine.Advertisements), as far
// as src/ calls them. The ad service is not rebuilt: it is ready unless a test says otherwise and logs the ad
// it would show.
using System;

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text = "";
	}

	public class Button : Component
	{
		public bool interactable = true;
	}

	public class Slider : Component
	{
		public float maxValue = 1f;
		float sliderValue;

		public float value { get { return sliderValue; } set { sliderValue = Math.Max(0f, Math.Min(maxValue, value)); } }
	}

	public class InputField : Component
	{
		public string text = "";
	}
}

namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		public static bool ready = true;

		public static bool IsReady() { return ready; }
		public static void Show() { Debug.Log("Unity ad shown"); }
	}
}
