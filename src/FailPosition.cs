using UnityEngine;

/// <summary>
/// Marks a fail point of a level by its transform.
/// </summary>
public class FailPosition : MonoBehaviour {
}
