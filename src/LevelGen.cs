using UnityEngine;

/// <summary>
/// comp is raised by the plane on the landing strip and read and cleared by the level
/// controller; show is cleared by it.
/// </summary>
public class LevelGen : MonoBehaviour
{
	public static bool comp = false;
	public static bool show = false;
}
