// Stand-in for uGUI's Text and NGUI's UICamera (not those libraries): only the members that
// the game's scripts call. The host sets lastTouchPosition for a touch.
namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text;
	}
}

public class UICamera : UnityEngine.MonoBehaviour
{
	public static UnityEngine.Vector2 lastTouchPosition;
}
