/*
 * Handles trigger contacts for this object's collider, reading the two tags in the opposite roles
 * from CollisionController. Entering a FailCollider flags an arrival for CustomController and
 * plays the station-ahead animation, while a DestinationTarget reports a failure and plays the
 * skipped animation. Three named triggers switch the scene skybox.
 */
using UnityEngine;
using UnityEngine.UI;
using DevTools.Utilities;
using DevTools;


public class BackSideCollisionController : MonoBehaviour {


	public static bool isTriger =false;
	public Image StationAhead;
	public Image stationSkiped;
	public Material[] SkyBoxes;

	void Start () {
		isTriger = false;
	}
	void OnTriggerEnter(Collider other)
	{
		if (other.GetComponent<Collider>().tag == "FailCollider") {
			// The isDestination check keeps repeated contacts from replaying the animation until
			// CustomController clears the flag.
			if(CustomController.isDestination==false){
				CustomController.isDestination=true;
				Debug.Log ("Collision Trigger With :" + other.name);
				StationAhead.gameObject.GetComponent<Animation>().Play ();
			}
		}
		else if(other.GetComponent<Collider>().tag=="DestinationTarget"){
			CustomController.isDestination =false;
			CustomController.isFail = true;
			stationSkiped.gameObject.GetComponent<Animation> ().Play ();
		}
		else if (other.GetComponent<Collider> ().name == "SkyBoxTrigger") {
			RenderSettings.skybox = SkyBoxes[0];

		} else if (other.GetComponent<Collider> ().name == "SkyBoxTrigger1") {
			RenderSettings.skybox = SkyBoxes[1];

		} else if (other.GetComponent<Collider> ().name == "SkyBoxTrigger2") {
			RenderSettings.skybox = SkyBoxes[2];
		}
	}
}
