/*
 * Caps the frame rate at 30 and stops the audio on the object named "Music". After 2.5 seconds it
 * restarts that audio and loads the CS_MainMenu scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

public class loadScript : MonoBehaviour {

	AudioSource musicAudiosourse;
	// Use this for initialization
	void Start () {
		Application.targetFrameRate = 30;
		musicAudiosourse = GameObject.Find ("Music").GetComponent<AudioSource> ();
		musicAudiosourse.Stop ();
		StartCoroutine (gotomenu ());
	}
	

	IEnumerator gotomenu()
	{
		yield return new WaitForSeconds (2.5f);
		musicAudiosourse.Play ();
		SceneManager.LoadScene ("CS_MainMenu");
	}
}
