// A plain stand-in for Unity's UI components (namespace UnityEngine.UI): only what the scripts use.
namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
		public Sprite sprite;

		public Color color = new Color(1f, 1f, 1f);
	}

	public class Text : Behaviour
	{
		public string text = string.Empty;

		public Color color = new Color(1f, 1f, 1f);
	}

	public class Button : Behaviour
	{
		public bool interactable = true;
	}
}
