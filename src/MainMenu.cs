/*
 * Main menu buttons: each one plays the AudioSource clip, then Play loads scene 1 and Exit quits
 * the application.
 */
using UnityEngine;
using iTS;

public class MainMenu : MonoBehaviour {

	public AudioSource ad;

	void Start () {
		ad = GetComponent<AudioSource>();
	}


	void Update () {

	}


	public void PlayButton(){
		ad.PlayOneShot(ad.clip);
		Application.LoadLevel (1);
	}


	public void ExitButton(){
		ad.PlayOneShot(ad.clip);
		Application.Quit ();
	}
}
