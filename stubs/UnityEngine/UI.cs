// Stand-in for Unity's UI package (UnityEngine.UI): Text, Button, Image, ScrollRect (no Unity runs here).
namespace UnityEngine.UI
{
	public class Text : MonoBehaviour
	{
		public string text = "";

		public RectTransform rectTransform => (RectTransform)transform;

		internal override bool InRect => true;
	}

	public class Button : MonoBehaviour
	{
		public bool interactable = true;

		internal override bool InRect => true;
	}

	public class Image : MonoBehaviour
	{
		public Sprite sprite;
		public float fillAmount = 1f;

		internal override bool InRect => true;
	}

	public class ScrollRect : MonoBehaviour
	{
		public float horizontalNormalizedPosition;

		internal override bool InRect => true;
	}
}
