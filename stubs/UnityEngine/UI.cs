// Stand-in for the Unity engine's UI components (UnityEngine.UI), with only the members the game uses.
namespace UnityEngine.UI
{
	public class Image : Behaviour { }

	public class Text : Behaviour
	{
		public string text = "";
	}

	public class ScrollRect : Behaviour
	{
		public bool horizontal = true;
	}
}
