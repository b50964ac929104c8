// Stands in for the Curvy spline asset's SplineController, which no registry serves: a straight track
// along +z in the spline's place.
using UnityEngine;

namespace FluffyUnderware.Curvy.Controllers {

	public class SplineController : MonoBehaviour {
		public float Speed;

		void Update () {
			transform.position = transform.position + new Vector3(0, 0, Speed * Time.deltaTime);
		}
	}
}
