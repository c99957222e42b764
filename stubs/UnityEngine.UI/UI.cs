// Stand-in of Unity's UI (not Unity's code): the state the game's scripts set on texts, images,
// buttons, sliders and scroll views, which the start prints.
using UnityEngine.Events;

namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Color color = Color.white;
	}

	public class Text : Graphic
	{
		public string text = "";
		public int fontSize = 14;
	}

	public class Image : Graphic
	{
		public Sprite sprite;

		public void SetNativeSize() { }
	}

	public class Selectable : Behaviour
	{
		public bool interactable = true;
	}

	public class Button : Selectable
	{
		public class ButtonClickedEvent : UnityEvent { }

		public ButtonClickedEvent onClick = new ButtonClickedEvent();
	}

	public class Slider : Selectable
	{
		public float maxValue = 1;
		public float value;
	}

	public class ScrollRect : Behaviour
	{
		public float verticalNormalizedPosition;
	}
}
