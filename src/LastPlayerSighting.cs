using UnityEngine;

/// <summary>
/// Where the player was last seen; lasers and cameras on the level write it.
/// </summary>
public class LastPlayerSighting : MonoBehaviour
{
	public Vector3 position;
}
