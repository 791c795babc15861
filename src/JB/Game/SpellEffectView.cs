/*
 * Copies Transform's position onto this object each frame; Awake points Transform at itself.
 */
using UnityEngine;

namespace WelraVia.JB.Game
{
	public class SpellEffectView : MonoBehaviour
	{
		public Transform Transform;

		public void Awake()
		{
			Transform = gameObject.transform;
		}

		public void Update()
		{
			gameObject.transform.position = Transform.position;
		}
	}

}
