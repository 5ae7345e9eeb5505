/*
 * Runs the level-select screen. Start saves "level" as 1 on first run, and each frame SetLocks
 * shows lock images for missions past the unlocked one. Select turns a zero-based button index
 * into SelectedLevel 1 to 10, plays the AudioSource clip, shows the loading image and loads scene
 * 2, where GamePlay reads that value.
 */
using UnityEngine;

public class LevelSelectionScript : MonoBehaviour {
	/// <summary>
	/// One image per mission: index i covers mission i+1. SetLocks only ever turns images on.
	/// </summary>
	public GameObject[] lockedImages;
	public GameObject LoadingImage;

	AudioSource ad;

	/// <summary>
	/// GetInt returns 0 for a missing key, so on first run this marks mission 1 as unlocked.
	/// </summary>
	void Start (){
		ad = GetComponent<AudioSource>();
		if(PlayerPrefs.GetInt("level")==0){
			PlayerPrefs.SetInt("level",1);
		}
	}
		void Update (){
			SetLocks ();
		}
		
		/// <summary>
		/// A saved level N means missions 1 to N are playable, so images from index N onward are
		/// shown. For example, level 3 activates indexes 3 to the end. Level 9 touches index 9
		/// directly, so the array needs ten entries, and level 10 or 11 matches no branch.
		/// </summary>
		void SetLocks(){
			if (PlayerPrefs.GetInt ("level") == 1) {
				for (int i=1; i<lockedImages.Length; i++) {
					lockedImages [i].SetActive (true);
				}
			}else if (PlayerPrefs.GetInt ("level") == 2) {
				for (int i=2; i<lockedImages.Length; i++) {
					lockedImages [i].SetActive (true);
				}
			}else if (PlayerPrefs.GetInt ("level") == 3) {
				for (int i=3; i<lockedImages.Length; i++) {
					lockedImages [i].SetActive (true);
				}
			}else if (PlayerPrefs.GetInt ("level") == 4) {
				for (int i=4; i<lockedImages.Length; i++) {
					lockedImages [i].SetActive (true);
				}
			}else if (PlayerPrefs.GetInt ("level") == 5) {
				for (int i=5; i<lockedImages.Length; i++) {
					lockedImages [i].SetActive (true);
				}
			}else if (PlayerPrefs.GetInt ("level") == 6) {
				for (int i=6; i<lockedImages.Length; i++) {
					lockedImages [i].SetActive (true);
				}
			}else if (PlayerPrefs.GetInt ("level") == 7) {
				for (int i=7; i<lockedImages.Length; i++) {
					lockedImages [i].SetActive (true);
				}
			}else if (PlayerPrefs.GetInt ("level") == 8) {
				for (int i=8; i<lockedImages.Length; i++) {
					lockedImages [i].SetActive (true);
				}
			}
			else if (PlayerPrefs.GetInt ("level") == 9) {
				lockedImages [9].SetActive (true);
			}
		}
		

		//select level
		public void Select(int x){
		// The mission number is x+1, and values outside 0 to 9 do nothing.
		if (x == 0) {
			ad.PlayOneShot(ad.clip);
			LoadingImage.SetActive(true);
			PlayerPrefs.SetInt("SelectedLevel",1);
			Application.LoadLevel (2);
		} else if (x == 1) {
			ad.PlayOneShot(ad.clip);
			LoadingImage.SetActive(true);
			PlayerPrefs.SetInt("SelectedLevel",2);
			Application.LoadLevel (2);
		} else if (x == 2) {
			ad.PlayOneShot(ad.clip);
			LoadingImage.SetActive(true);
			PlayerPrefs.SetInt("SelectedLevel",3);
			Application.LoadLevel (2);
		} else if (x == 3) {
			ad.PlayOneShot(ad.clip);
			LoadingImage.SetActive(true);
			PlayerPrefs.SetInt("SelectedLevel",4);
			Application.LoadLevel (2);
		} else if (x == 4) {
			ad.PlayOneShot(ad.clip);
			LoadingImage.SetActive(true);
			PlayerPrefs.SetInt("SelectedLevel",5);
			Application.LoadLevel (2);
		} else if (x == 5) {
			ad.PlayOneShot(ad.clip);
			LoadingImage.SetActive(true);
			PlayerPrefs.SetInt("SelectedLevel",6);
			Application.LoadLevel (2);
		} else if (x == 6) {
			ad.PlayOneShot(ad.clip);
			LoadingImage.SetActive(true);
			PlayerPrefs.SetInt("SelectedLevel",7);
			Application.LoadLevel (2);
		} else if (x == 7) {
			ad.PlayOneShot(ad.clip);
			LoadingImage.SetActive(true);
			PlayerPrefs.SetInt("SelectedLevel",8);
			Application.LoadLevel (2);
		} else if (x == 8) {
			ad.PlayOneShot(ad.clip);
			LoadingImage.SetActive(true);
			PlayerPrefs.SetInt("SelectedLevel",9);
			Application.LoadLevel (2);
		} else if (x == 9) {
			ad.PlayOneShot(ad.clip);
			LoadingImage.SetActive(true);
			PlayerPrefs.SetInt("SelectedLevel",10);
			Application.LoadLevel (2);
		}
	}
		
		/// <summary>
		/// Scene 0 is also where GamePlay.MainMenu goes.
		/// </summary>
		public void BackButton(){
			ad.PlayOneShot(ad.clip);
			Application.LoadLevel (0);
		}

}
