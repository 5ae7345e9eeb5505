/*
 * Decides mission outcomes from the player's physics contacts. A trigger tagged Gang wins at once.
 * An ActivatePrisoner trigger switches on the first child of the current mission's level object.
 * Hitting a Prisoner or a smashed GangsterCar starts GameOver, which calls LevelComplete after a
 * delay. The mission number comes from GamePlay.instance.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class PlayerScript : MonoBehaviour {

	Image healthbar;
	bool twoCarsCheck;
	/// <summary>
	/// Smashed gangster cars removed so far; missions 7 and 10 need two of them.
	/// </summary>
	int CarCount;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter(Collider other){
		if(other.tag=="Gang"){
			other.gameObject.SetActive(false);
			GamePlay.instance.LevelComplete();
		}
		if(other.tag=="ActivatePrisoner"){
			other.gameObject.SetActive(false);
			if(GamePlay.instance.CurrentMission==2){
				Debug.Log("Launch the enemy now");
				// GameObject.Find matches only active objects by exact name, so the level object
				// must be active and named like this.
				GameObject.Find("Level2").transform.GetChild(0).gameObject.SetActive(true);
			}
			else if(GamePlay.instance.CurrentMission==4){
				GameObject.Find("Level4").transform.GetChild(0).gameObject.SetActive(true);
			}
			else if(GamePlay.instance.CurrentMission==6){
				GameObject.Find("Level6").transform.GetChild(0).gameObject.SetActive(true);
			}
			else if(GamePlay.instance.CurrentMission==9){
				GameObject.Find("Level9").transform.GetChild(0).gameObject.SetActive(true);
			}
		}
	}


	void OnCollisionEnter(Collision col){
		if(col.gameObject.tag=="Prisoner"){
			col.gameObject.GetComponent<Animator>().SetBool("PrisonerHit",true);
			col.gameObject.GetComponent<BoxCollider>().enabled = false;
			StartCoroutine ("GameOver");
		}
		if(col.gameObject.tag=="GangsterCar"){
			if(col.gameObject.GetComponent<EnemyScript>()._Smashed==true){
				col.gameObject.SetActive(false);
				if(GamePlay.instance.CurrentMission==7 || GamePlay.instance.CurrentMission==10){
					CarCount++;
					if(CarCount==2){
						StartCoroutine ("GameOver");
					}
				}
				else if(GamePlay.instance.CurrentMission!=7 && GamePlay.instance.CurrentMission!=10){
					StartCoroutine ("GameOver");
				}
			}
		}
	}

	/// <summary>
	/// WaitForSeconds uses scaled time, so the 1.5 second delay stalls while timeScale is 0.
	/// </summary>
	IEnumerator GameOver(){
		yield return new WaitForSeconds(1.5f);
		GamePlay.instance.LevelComplete();
	}
}
