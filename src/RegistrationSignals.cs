using UnityEngine;

/// <summary>
/// MonoBehaviour with empty Start and Update; it defines no signals.
/// </summary>
public class RegistrationSignals : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
