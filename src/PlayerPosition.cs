using UnityEngine;

/// <summary>
/// Marks the player's start point of a level by its transform.
/// </summary>
public class PlayerPosition : MonoBehaviour {
}
