// Stand-in for the Unity engine's UI module (UnityEngine.UI): images and texts.
namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
		float fill = 1;
		public Sprite sprite;
		/// <summary>Clamped to 0..1, as Unity does.</summary>
		public float fillAmount
		{
			get { return fill; }
			set { fill = value < 0 ? 0 : value > 1 ? 1 : value; }
		}
	}

	public class Text : Behaviour
	{
		public string text = "";
	}
}
