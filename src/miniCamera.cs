using UnityEngine;

public class miniCamera : MonoBehaviour {

	public Transform target;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Copies the target position exactly each frame; rotation is left unchanged.
		transform.position = target.position;
	}
}
