using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Picks one clip at random when the scene starts.
/// </summary>
public class GameMusicBG : MonoBehaviour {

	public AudioClip[] GameBGMusicArray;
	public AudioSource BGMusicSource;

	// Use this for initialization
	void Start () {
		PlayRandomBGMusic();
	}
	
	// Update is called once per frame
	void Update () {
		
	}


	void PlayRandomBGMusic()
	{
		// The max is exclusive, so every index is valid. An empty array makes the indexing below
		// throw.
		int randomNumber = Random.Range(0,this.GameBGMusicArray.Length);
		BGMusicSource.clip = this.GameBGMusicArray[randomNumber];
		BGMusicSource.Play();
	}
}
