// Stand-in for Unity's UI components (UnityEngine.UI): only the fields the game's scripts read and set.
namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
		public Font font;
	}

	public class Button : Behaviour { }

	public class Slider : Behaviour
	{
		public float value;
	}
}
