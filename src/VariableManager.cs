using UnityEngine;

/// <summary>
/// Values handed from the menu to the level and between the level's scripts.
/// </summary>
public class VariableManager {

	public static int CarSelected;
	public static bool CarParked;
	public static Vector3 Lastposition;
	public static Quaternion Lastrotation;
}
