// Stand-in for UnityEngine.UI (Graphic, MaskableGraphic, Text, Image, Button, Slider, Dropdown) with RectTransform and ICanvasRaycastFilter: they keep the values set on them and draw nothing.
namespace UnityEngine
{
	public class RectTransform : Transform
	{
		public Vector2 sizeDelta;
	}

	public interface ICanvasRaycastFilter
	{
		bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera);
	}
}

namespace UnityEngine.UI
{
	using UnityEngine.Events;
	using UnityEngine.EventSystems;

	public class Graphic : UIBehaviour
	{
		Color mColor = Color.white;
		public virtual Color color { get => mColor; set => mColor = value; }
	}

	public class MaskableGraphic : Graphic { }

	public class Text : MaskableGraphic
	{
		string mText = "";
		public virtual string text { get => mText; set => mText = value; }
	}

	public class Image : MaskableGraphic { }

	public class Selectable : UIBehaviour { }

	public class Button : Selectable
	{
		public class ButtonClickedEvent : UnityEvent { }
		public ButtonClickedEvent onClick = new ButtonClickedEvent();
	}

	public class Slider : Selectable
	{
		public float value;
	}

	public class Dropdown : Selectable
	{
		public int value;
	}
}
