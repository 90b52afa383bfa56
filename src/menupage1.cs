using UnityEngine;

/// <summary>
/// Main menu. levelClicked is the level chosen there; the level controller reads it and Next
/// advances it.
/// </summary>
public class menupage1 : MonoBehaviour
{
	public static int levelClicked = 0;
}
