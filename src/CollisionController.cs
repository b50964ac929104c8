/*
 * Handles this object's trigger contacts. A DestinationTarget flags an arrival for
 * CustomController once, a FailCollider reports a missed station, named triggers swap the skybox
 * from SkyBoxes, and Passengers objects are counted and removed. Only the first matching branch
 * runs, checked by tag or by name.
 */
using UnityEngine;
using UnityEngine.UI;
using DevTools;

public class CollisionController : MonoBehaviour {
	
	public static bool isTriger=false;
	public Image StationAhead;
	public Image stationSkiped;
	public Material[] SkyBoxes;

	void Start () {
		isTriger = false;
	}
	void OnTriggerEnter(Collider other)
	{
		if (other.GetComponent<Collider>().tag == "DestinationTarget") {
			if(CustomController.isDestination==false){
				CustomController.isDestination=true;
				StationAhead.gameObject.GetComponent<Animation>().Play ();
			}
		}
		else if(other.GetComponent<Collider>().tag=="FailCollider"){
			CustomController.isDestination =false;
			CustomController.isFail = true;
			stationSkiped.gameObject.GetComponent<Animation> ().Play ();
		}
		else if (other.GetComponent<Collider> ().name == "SkyBoxTrigger") {
			// SkyBoxes needs three entries, one for each named trigger.
			RenderSettings.skybox = SkyBoxes[0];

		} else if (other.GetComponent<Collider> ().name == "SkyBoxTrigger1") {
			RenderSettings.skybox = SkyBoxes[1];

		} else if (other.GetComponent<Collider> ().name == "SkyBoxTrigger2") {
			RenderSettings.skybox = SkyBoxes[2];
		}
		else if(other.GetComponent<Collider>().tag=="Passengers"){
			// A passenger boards: Update unlocks the throttle once none is left.
			CustomController.PickPassengers++;
			Destroy (other.gameObject);
		}
	}
}
