// Stand-in for the Unity engine's UI module (not the real UnityEngine.UI), written for this
// project: text and image components that only hold what they would show.
namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Color color { get; set; } = Color.white;

		internal override void CopyFrom(Component source)
		{
			base.CopyFrom(source);
			color = ((Graphic)source).color;
		}
	}

	public class Text : Graphic
	{
		public string text { get; set; } = "";

		internal override void CopyFrom(Component source)
		{
			base.CopyFrom(source);
			text = ((Text)source).text;
		}
	}

	public class Image : Graphic
	{
	}
}
