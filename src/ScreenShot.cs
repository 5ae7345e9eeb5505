/*
 * While C is held, it saves a numbered screenshot every frame, so one press can write several
 * files; quality is passed to CaptureScreenshot as the resolution multiplier.
 */
using UnityEngine;
using UnityEngine.UI;


public class ScreenShot : MonoBehaviour {

	public int quality = 2;
	/// <summary>
	/// Starts at 0 each run, so names repeat and earlier files are overwritten.
	/// </summary>
	int count;
	GameObject Canvas;
	Image[] canvasImages;
	Text[] canvasTexts;

	// Use this for initialization
	void Start () {
		Canvas = GameObject.Find ("Canvas");
		canvasImages = Canvas.GetComponentsInChildren<Image> ();
		canvasTexts = Canvas.GetComponentsInChildren<Text> ();
	}

	// Update is called once per frame
	void Update () {
		if(Input.GetKey(KeyCode.C)){
			count ++;
			Debug.Log ("ScreenShot"+count+"created");
			string fileName = "ScreenShot"+count+".png";
			Application.CaptureScreenshot (fileName,quality);
		}
	}
}
