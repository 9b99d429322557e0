// Stand-in for the Unity engine's UI, scene and event namespaces: the UI elements keep their
// values; nothing is drawn. Not Unity's code.
namespace UnityEngine.UI
{
	public class Text : MonoBehaviour { public string text = ""; }
	public class Image : MonoBehaviour { public Sprite sprite; }
	public class Slider : MonoBehaviour { public float value; }
	public class Button : MonoBehaviour { public bool interactable = true; }
}

namespace UnityEngine.SceneManagement
{
	/// <summary>Only the namespace is used (the scripts load scenes through Application).</summary>
	public static class SceneManager { }
}

namespace UnityEngine.Events
{
	/// <summary>Only the namespace is used.</summary>
	public class UnityEvent { }
}
