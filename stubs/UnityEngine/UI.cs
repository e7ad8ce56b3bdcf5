// Stand-in for Unity's UI components, each holding only the value the game reads or writes.
namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text = "";
	}

	public class Image : Component
	{
		public Sprite sprite;
	}

	public class Slider : Component
	{
		public float value;
		public bool interactable = true;
	}

	public class Toggle : Component
	{
		public bool isOn = true;
	}

	public class Button : Component
	{
		public bool interactable = true;
	}
}
