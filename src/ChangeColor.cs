using UnityEngine;

/// <summary>
/// Its flags are cleared by the level controller's Reset.
/// </summary>
public class ChangeColor : MonoBehaviour
{
	public static bool complete = false;
	public static bool doit = false;
}
