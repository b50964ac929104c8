using UnityEngine;

/// <summary>
/// Marks a destination point of a level by its transform.
/// </summary>
public class DestinationPosition : MonoBehaviour {
}
