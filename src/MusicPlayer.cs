/*
 * Plays a random AudioSource on this object, then calls itself again after that clip's length to
 * pick another.
 */
using UnityEngine;

public class MusicPlayer : MonoBehaviour {
	
	void Start () {
		playMusic();
	}
	
	void Update () {}
	
	private void playMusic () {
		AudioSource[] soundPlayers = gameObject.GetComponents<AudioSource>();
		AudioSource music = soundPlayers[Random.Range(0, soundPlayers.Length)];
		Invoke("playMusic", music.clip.length);
		music.Play();
	}
}
