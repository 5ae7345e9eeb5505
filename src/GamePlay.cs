/*
 * Runs one mission in the gameplay scene. Awake reads the saved "SelectedLevel" value and sets the
 * objective text, time limit, mission number, active level object and player start pose. Start
 * unpauses and shows the objective panel, and Update counts down each frame, showing the time as
 * mm:ss. Other scripts reach this object through the static instance: PlayerScript calls
 * LevelComplete, and running out of time calls LevelFail. The menu handlers pause and resume
 * through Time.timeScale, or load scene 2 or scene 0.
 */
using UnityEngine;
using iTS;
using UnityEngine.UI;

public class GamePlay : MonoBehaviour {

	/// <summary>
	/// Set in Awake; PlayerScript reads CurrentMission and calls LevelComplete through it.
	/// </summary>
	public static GamePlay instance;
	
	public GameObject player;
	/// <summary>
	/// Indexed by mission number minus one, and Awake activates only the selected entry.
	/// </summary>
	public GameObject[] levels;
	public GameObject LevelCompleteDailogue;
	public GameObject LevelFailDailogue;
	public GameObject PauseDailogue;
	public GameObject ObjectiveDailogue;
	public GameObject LoadingImage;

	public Text TimeText;
	public Text ObjectiveText;
	
	/// <summary>
	/// Seconds left, set in Awake and lowered by Timer each frame.
	/// </summary>
	float TotalTime;
	int roundedRestSecods;
	int displaySeconds;
	int displayMinutes;

	/// <summary>
	/// Mission number from 1 to 10, chosen in Awake; stays 0 if SelectedLevel holds any other
	/// value.
	/// </summary>
	[HideInInspector]
	public int CurrentMission;

	/// <summary>
	/// Cleared by Timer once the countdown drops below zero.
	/// </summary>
	bool time=true;


	/// <summary>
	/// Each branch sets the same five things for one mission. If SelectedLevel is outside 1 to 10,
	/// no branch runs: no level is activated and TotalTime stays 0, so the first Timer call goes
	/// negative and the mission fails.
	/// </summary>
	void Awake(){
		instance = this;
		/////level selection
		if(PlayerPrefs.GetInt("SelectedLevel")==1){
			ObjectiveText.text = "Go to the Gangster's meeting place. Catch them red handed ...";
			TotalTime = 190;
			CurrentMission = 1;
			levels[0].SetActive(true);
			player.transform.position = new Vector3(191,-16,583);
			player.transform.eulerAngles = new Vector3(0,-179.874f,0);
		}
		else if(PlayerPrefs.GetInt("SelectedLevel")==2){
			ObjectiveText.text = "Catch the prisoner who escaped from jail before he leaves the town ...";
			TotalTime = 250;
			CurrentMission = 2;
			levels[1].SetActive(true);
			player.transform.position = new Vector3(207,-16,293);
			player.transform.eulerAngles = new Vector3(0,90,0);
		}
		else if(PlayerPrefs.GetInt("SelectedLevel")==3){
			ObjectiveText.text = "Catch the Robbers ! They looted a jewellery shop. Catch them before they leave the town ...";
			TotalTime = 310;
			CurrentMission = 3;
			levels[2].SetActive(true);
			player.transform.position = new Vector3(520,-15.9f,0);
			player.transform.eulerAngles = new Vector3(0,-90,0);
		}
		else if(PlayerPrefs.GetInt("SelectedLevel")==4){
			ObjectiveText.text = "Catch the prisoner who escaped from jial before he leaves the town ...";
			TotalTime = 310;
			CurrentMission = 4;
			levels[3].SetActive(true);
			player.transform.position = new Vector3(20,-15.9f,593);
			player.transform.eulerAngles = new Vector3(0,90,0);
		}
		else if(PlayerPrefs.GetInt("SelectedLevel")==5){
			ObjectiveText.text = "Catch the Robbers ! They robbed a bank. Catch them before they leave the town ...";
			TotalTime = 310;
			CurrentMission = 5;
			levels[4].SetActive(true);
			player.transform.position = new Vector3(647,-15.9f,458);
			player.transform.eulerAngles = new Vector3(0,0,0);
		}
		else if(PlayerPrefs.GetInt("SelectedLevel")==6){
			ObjectiveText.text = "Catch the murderer. He killed a guy in street. Arrest him before he escapes ...";
			TotalTime = 320;
			CurrentMission = 6;
			levels[5].SetActive(true);
			player.transform.position = new Vector3(345.85f,-15.869f,158.96f);
			player.transform.eulerAngles = new Vector3(0,0,0);
		}
		else if(PlayerPrefs.GetInt("SelectedLevel")==7){
			ObjectiveText.text = "Chase down the two furious cars of Gangsters and Smash them off ...";
			TotalTime = 370;
			CurrentMission = 7;
			levels[6].SetActive(true);
			player.transform.position = new Vector3(333.3953f,-15.88f,0);
			player.transform.eulerAngles = new Vector3(0,-90,0);
		}
		else if(PlayerPrefs.GetInt("SelectedLevel")==8){
			ObjectiveText.text = "Catch the Robbers ! They looted a jewellery shop. Catch them before they leave the town ...";
			TotalTime = 250;
			CurrentMission = 8;
			levels[7].SetActive(true);
			player.transform.position = new Vector3(1068.51f,-15.833f,0);
			player.transform.eulerAngles = new Vector3(0,270,0);
		}
		else if(PlayerPrefs.GetInt("SelectedLevel")==9){
			ObjectiveText.text = "Catch the murderer. He killed a guy in street. Arrest him before he escapes ...";
			TotalTime = 250;
			CurrentMission = 9;
			levels[8].SetActive(true);
			player.transform.position = new Vector3(1067.58f,-15.92f,554.68f);
			player.transform.eulerAngles = new Vector3(0,265.913f,0);
		}
		else if(PlayerPrefs.GetInt("SelectedLevel")==10){
			ObjectiveText.text = "Chase down the two furious cars of Gangsters and Smash them off ...";
			TotalTime = 320;
			CurrentMission = 10;
			levels[9].SetActive(true);
			player.transform.position = new Vector3(1068.51f,-15.833f,0);
			player.transform.eulerAngles = new Vector3(0,270,0);
		}
		/////level selection
	}


	/// <summary>
	/// Time.timeScale keeps its value across scene loads, so a reload after Pause, LevelComplete or
	/// LevelFail would otherwise start frozen.
	/// </summary>
	void Start () {
		Time.timeScale = 1;
		ObjectiveDailogue.SetActive(true);
	}


	void Update () {
		Timer ();
		// Timer clears this flag once the countdown passes zero; turning this script off then
		// stops the countdown, so the mission fails once.
		if(time==false){
			enabled=false;
			LevelFail();
		}
	}


	/// <summary>
	/// Can run more than once for one win, through a trigger and through PlayerScript's coroutine.
	/// The equality check below stops a second increment, because the first one already moved
	/// "level" past CurrentMission.
	/// </summary>
	public void LevelComplete(){
		

		GPA.Instance.ShowAd (0);
		Time.timeScale = 0;
		LevelCompleteDailogue.SetActive (true);
		//update current level
		if((PlayerPrefs.GetInt("level")==CurrentMission)&&PlayerPrefs.GetInt("level")<11){
			PlayerPrefs.SetInt("level",(PlayerPrefs.GetInt("level")+1));
		}
	}


	public void Continue(){
		LoadingImage.SetActive(true);
		// Stores the next mission number, up to the last mission 10, for the reloaded scene to
		// read in Awake.
		if((PlayerPrefs.GetInt("SelectedLevel"))<10){
			PlayerPrefs.SetInt("SelectedLevel",(PlayerPrefs.GetInt("SelectedLevel")+1));
		}
		// Scene 2 is also the one LevelSelectionScript.Select loads, so GamePlay's Awake runs
		// again there and reads the updated SelectedLevel.
		Application.LoadLevel (2);
	}


	/// <summary>
	/// Pauses like LevelComplete but leaves the saved "level" unchanged.
	/// </summary>
	public void LevelFail(){
		GPA.Instance.ShowAd (1);
		LevelFailDailogue.SetActive (true);
		Time.timeScale = 0;
	}

	
	/// <summary>
	/// At timeScale 0, Time.deltaTime is 0, so Timer stops lowering TotalTime while paused.
	/// </summary>
	public void Pause(){
		Time.timeScale = 0;
		PauseDailogue.SetActive (true);
	}


	public void Resume(){
		Time.timeScale = 1;
		PauseDailogue.SetActive (false);
	}


	/// <summary>
	/// SelectedLevel is left as it is, so the same mission is replayed, and Start restores the time
	/// scale.
	/// </summary>
	public void Restart(){
		LoadingImage.SetActive (true);
		Application.LoadLevel (2);
	}


	public void MainMenu(){
		Application.LoadLevel (0);
	}


	/// <summary>
	/// The countdown keeps running while this panel is open, because Start leaves timeScale at 1.
	/// </summary>
	public void CloseContinueDailogue(){
		ObjectiveDailogue.SetActive (false);
	}


	/// <summary>
	/// CeilToInt rounds up, so 125.3 seconds becomes 126 and shows 02:06. At -0.2 the value rounds
	/// to 0 and shows 00:00, and the flag set here makes Update fail the mission in the same frame.
	/// </summary>
	public void Timer(){
		TotalTime -= Time.deltaTime;
		if (TotalTime<0) {
			time=false;
		}
		roundedRestSecods = Mathf.CeilToInt(TotalTime);
		displaySeconds = roundedRestSecods % 60;
		displayMinutes = roundedRestSecods / 60;
		TimeText.text = string.Format("{0:00}:{1:00}", displayMinutes, displaySeconds);
	}
}
