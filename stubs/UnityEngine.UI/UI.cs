// Stand-in for UnityEngine.UI (Unity is not here): the widgets hold the values the scripts set and read
// back; nothing is drawn. EngineHost.screen lists the Texts that are showing.
namespace UnityEngine.UI
{
	public class Graphic : MonoBehaviour
	{
		public Color color = new Color(1f, 1f, 1f, 1f);
	}

	public class Text : Graphic
	{
		public string text = "";
		public int fontSize = 14;
	}

	public class Image : Graphic
	{
		public float fillAmount = 1f;
		public Sprite sprite;

		public void SetNativeSize() { }
	}

	public class Slider : MonoBehaviour
	{
		public float value;
	}

	public class ScrollRect : MonoBehaviour
	{
		public RectTransform content;
	}

	public class CanvasScaler : MonoBehaviour
	{
		public float matchWidthOrHeight;
	}
}

namespace UnityEngine
{
	public class CanvasGroup : Component
	{
		public bool blocksRaycasts = true;
		public bool interactable = true;
	}
}
