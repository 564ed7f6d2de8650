// A plain stand-in for Unity's UI and social platform namespaces: the values the game's scripts
// read and write, drawn nowhere.
namespace UnityEngine.UI {
	public class Text : Behaviour {
		public string text = "";
	}

	public class Image : Behaviour {
		public Sprite sprite;
	}

	public class Button : Behaviour {}

	public class Slider : Behaviour {
		public float value;
	}

	public class Toggle : Behaviour {
		public bool isOn;
	}
}

namespace UnityEngine.SocialPlatforms {
	public interface ILocalUser {}
}
