// Stand-in of Unity's UI, not the real one: the fields that src/ sets, and no layout, as there
// is no renderer.
namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text;
	}

	public class InputField : Component
	{
		public string text = "";
	}

	public class Slider : Component
	{
		public float value;
	}

	public class Image : Component
	{
		public Color color;
	}

	public class HorizontalLayoutGroup : Component
	{
		public void CalculateLayoutInputHorizontal () { }
		public void CalculateLayoutInputVertical () { }
	}
}
