/*
 * Plays the AudioSource on the assigned object at index s.
 */
using UnityEngine;

public class SoundPlay : MonoBehaviour {

	public GameObject[] allSound;

	public void playSound(int s)
	{
		allSound [s].GetComponent<AudioSource> ().Play ();
	}

}
