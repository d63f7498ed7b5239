// Stand-in for Unity's UI (UnityEngine.UI): the text, image and button members the scripts and the player use.
using System;

namespace UnityEngine.UI {

	public class Text : Component {
		public string text;
	}

	public class Image : Component {
		public Color color = new Color (1, 1, 1, 1);
		public float fillAmount = 1;
	}

	public class Button : Behaviour {
		public ButtonClickedEvent onClick = new ButtonClickedEvent ();

		public class ButtonClickedEvent {
			Action calls;

			public void AddListener (Action call) { calls += call; }
			public void Invoke () { calls?.Invoke (); }
		}
	}
}
