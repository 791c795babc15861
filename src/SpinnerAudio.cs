using UnityEngine;

/// <summary>
/// Holds the wheel's AudioSource. playmusic plays whatever clip is assigned to it.
/// </summary>
public class SpinnerAudio : MonoBehaviour {
	public AudioSource spinneraudio;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	void playmusic()
	{
		spinneraudio.Play ();
	}
}
