/*
 * Chase camera that eases each frame toward a point Height above and Distance behind its target,
 * in the target's local space, and turns to face it.
 */
using UnityEngine;
namespace WelraVia.JB.Game{ 
	public class CameraView : MonoBehaviour {
		public Transform Target;
		public float Distance = 6.0f;
		public float Height = 10f;
		public float Damping = 5.0f;
		public bool SmoothRotation = true;
		public float RotationDamping = 10.0f;

		void Update() {
			var wantedPosition = Target.TransformPoint(0, Height, -Distance);
			// Moves Time.deltaTime × Damping of the remaining gap per frame: at 60 fps with
			// Damping 5, about a twelfth.
			transform.position = Vector3.Lerp(transform.position, wantedPosition, Time.deltaTime * Damping);
			
			if (SmoothRotation) {
				var wantedRotation = Quaternion.LookRotation(Target.position - transform.position, Target.up);
				transform.rotation = Quaternion.Slerp(transform.rotation, wantedRotation, Time.deltaTime * RotationDamping);
			} else {
				transform.LookAt(Target, Target.up);
			}
		}
	}
}
