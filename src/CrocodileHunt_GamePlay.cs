using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Runs one gameplay scene. It activates the level picked on the selection screen, counts its
/// targets and time down, and pays and unlocks on completion.
/// </summary>
public class CrocodileHunt_GamePlay : MonoBehaviour 
{
	public bool finished;
	public GameObject[] levels;
	public int[] levelTime;
	public string[] objectives;
	public Material[] crocodileSkins;
	public GameObject levelCompletePanel,levelFailPanel,pausePanel,objectiveDialog;
	public Text objectiveTextUI,timeText;
	public GameObject[] environments;
	public GameObject[] spawnPoints;
	public GameObject player,controller;
	public Text killCountTextUI;
	GameObject[] targets;
	public int killCount;
	public GameObject crocodileMesh;

	public int levelKey;
	/// <summary>
	/// Level numbers here are 1-based, as stored in PlayerPrefs. Arrays indexed by level use level
	/// - 1.
	/// </summary>
	int totalUnlockedLevels,totalCash,currentLevel,selectedCrocodile,totalTime,minutes, seconds;
	bool stopTimer;


	// Initializing variables
    void Start()
    {
    // timeScale is static and carries across scene loads, and the complete, fail and pause panels
    // leave it at 0.
    Time.timeScale = 1;
		finished = false;
		stopTimer = false;
		killCount = 0;
		totalCash = 0;
		totalUnlockedLevels = PlayerPrefs.GetInt ("CrocodileHunt_LevelUnlocked", 1);
		selectedCrocodile = PlayerPrefs.GetInt ("CrocodileHunt_SelectedCrocodile", 1);
		currentLevel = PlayerPrefs.GetInt ("CrocodileHunt_SelectedLevel", 1);
        // Must run after the prefs are read, since it uses currentLevel, totalUnlockedLevels and
        // selectedCrocodile.
        OpenSelectedLevel ();
	}

	//Shows the objective dialog when player select a level...
	void ShowObjectiveDialog()
	{
		Debug.Log (totalUnlockedLevels + "-----" + currentLevel);
		// The text is set only when currentLevel is at most the unlocked count; otherwise it keeps
		// what the scene holds. Example: level 3 shows objectives[2].
		for (int i = 1; i <= totalUnlockedLevels; i++) 
		{
			if (i == currentLevel) 
			{
				Debug.Log (objectives[i-1]);
				objectiveTextUI.text = objectives [i - 1];
			}
		}
		objectiveDialog.SetActive (true);
	}

	//Opens the particular level that player selected on level selection screen...
	void OpenSelectedLevel()
	{
		// Only the selected level stays active, so only its LevelHandler runs Start and marks
		// targets.
		int selectedLevel = PlayerPrefs.GetInt ("CrocodileHunt_SelectedLevel", 1);
		for(int i = 0; i < levels.Length; i++)
		{
			if (i == selectedLevel - 1) 
			{
				levels [i].SetActive (true);
				if (levels [i].GetComponent<CrocodileHunt_LevelHandler> ().levelType == CrocodileHunt_LevelHandler.LevelTypeEnum.Kill) 
				{
					// killCount starts at the target count for the level type. A level with an
					// empty list completes as soon as it opens, through UpdateKillCount below.
					killCount = levels [i].GetComponent<CrocodileHunt_LevelHandler> ().targetsToKill.Length;
				} 
				else if (levels [i].GetComponent<CrocodileHunt_LevelHandler> ().levelType == CrocodileHunt_LevelHandler.LevelTypeEnum.Explosion) 
				{
					killCount = levels [i].GetComponent<CrocodileHunt_LevelHandler> ().targetsToExplode.Length;
				} 
				else 
				if (levels [i].GetComponent<CrocodileHunt_LevelHandler> ().levelType == CrocodileHunt_LevelHandler.LevelTypeEnum.Fight) 
				{
					killCount = levels [i].GetComponent<CrocodileHunt_LevelHandler> ().enemiesToFight.Length;
				}
				Debug.Log (selectedLevel);
				// These levels use the jungle map (levelKey 2), the next list the farm (1), and
				// all others the beach (0). levelKey later picks music in ResumeButtonListener and
				// the water trigger.
				if (selectedLevel == 4 || selectedLevel == 9 || selectedLevel == 12 || selectedLevel == 15 || selectedLevel == 17 || selectedLevel == 19) 
				{
					environments [0].SetActive (false);
					environments [1].SetActive (false);
					environments [2].SetActive (true);
					player.transform.position = spawnPoints [2].transform.position;
					player.transform.rotation = spawnPoints [2].transform.rotation;
					CrocodileHunt_SoundManager.PlaySound(CrocodileHunt_SoundManager.NameOfSounds.JungleGamePlay);
					levelKey = 2;
				}
				else
				if (selectedLevel == 3 || selectedLevel == 5 || selectedLevel == 7 || selectedLevel == 11 || selectedLevel == 16) 
				{
					environments [0].SetActive (false);
					environments [2].SetActive (false);
					environments [1].SetActive (true);
					player.transform.position = spawnPoints [1].transform.position;
					player.transform.rotation = spawnPoints [1].transform.rotation;
					levelKey = 1;
					CrocodileHunt_SoundManager.PlaySound(CrocodileHunt_SoundManager.NameOfSounds.FarmGamePlay);
				} 
				else 
				{
					environments [1].SetActive (false);
					environments [2].SetActive (false);
					environments [0].SetActive (true);
					player.transform.position = spawnPoints [0].transform.position;
					player.transform.rotation = spawnPoints [0].transform.rotation;
					levelKey = 0;
					CrocodileHunt_SoundManager.PlaySound(CrocodileHunt_SoundManager.NameOfSounds.BeachGamePlay);
				}

				// levelTime is indexed like levels and holds seconds.
				totalTime = levelTime [i];
				UpdateKillCount ();
				ApplyCrocodileSkin ();
				ShowObjectiveDialog();
			} 
			else 
			{
				levels [i].SetActive (false);
			}
		}
	}

	//Applies the skin to the crocodile that player selected on crocodile selection screen...
	void ApplyCrocodileSkin()
	{
		for (int i = 0; i <= crocodileSkins.Length; i++) 
		{
			// Crocodile 1 gets crocodileSkins[0]. The stored number is 1-based like the level
			// number.
			if (i == selectedCrocodile) {
				crocodileMesh.GetComponent<SkinnedMeshRenderer> ().material = crocodileSkins [i - 1];
			}
		}
	}

	//Update the level timing...
	IEnumerator UpdateLevelTime()
	{
		// Waits in real seconds, so the wait ignores timeScale. stopTimer only stops the
		// decrement, so while paused the same time is redrawn, and after a completion
		// ShowlevelFail is never reached.
		if (!finished) 
		{
			while (totalTime >= 0) 
			{
				// Example: 125 seconds shows 02:05.
				minutes = totalTime / 60;
				seconds = totalTime % 60;
				if (seconds < 10) 
				{
					timeText.text = "0" + minutes + ":0" + seconds;
				} 
				else 
				{
					timeText.text = "0" + minutes + ":" + seconds;
				}
				
				yield return new WaitForSecondsRealtime(1f);
				if (!stopTimer)
					totalTime -= 1;
			}
			// Reached only once totalTime drops below zero, one second after the last display.
			ShowlevelFail ();
		}
	}

	//Shows the remaining kill count and completes the level when it reaches zero...
	public void UpdateKillCount()
	{
		killCountTextUI.text = string.Empty + killCount;
		// Zero remaining targets completes the level.
		if (killCount == 0) 
		{
			ShowLevelComplete ();
		}
	}

	//When player completes the level, this function gets called ...
	public void ShowLevelComplete()
	{
		// finished makes this run once per scene, so the 400 cash is paid only once.
		if (!finished) {
			totalCash = PlayerPrefs.GetInt ("Cash");
			totalCash += 400;
			PlayerPrefs.SetInt ("Cash", totalCash);
			levelCompletePanel.SetActive (true);
			totalUnlockedLevels = PlayerPrefs.GetInt ("CrocodileHunt_LevelUnlocked", 1);
			// Only finishing the highest unlocked level unlocks the next. Example: with 3
			// unlocked, finishing level 3 stores 4, while replaying level 2 pays but leaves 3.
			if (currentLevel == totalUnlockedLevels) {
				PlayerPrefs.SetInt ("CrocodileHunt_LevelUnlocked", (totalUnlockedLevels + 1));
			}
			CrocodileHunt_SoundManager.PlaySound (CrocodileHunt_SoundManager.NameOfSounds.LevelComplete);
			MyAdsManager adManager = FindObjectOfType<MyAdsManager> ();
			if(adManager!= null)
			{
				adManager.ShowSimpleAd();
			}
			stopTimer = true;
			finished = true;
			// Freezes scaled time and physics. The panel buttons set it back to 1 before leaving.
			Time.timeScale = 0;
			
		}
	}

	//When player fail to complete a level on given time, this function gets called and shows fail panel to the player...
	public void ShowlevelFail()
	{
		// Pays nothing and leaves the unlocked count untouched; finished keeps a later completion
		// from paying either.
		finished = true;
		levelFailPanel.SetActive (true);
		CrocodileHunt_SoundManager.PlaySound(CrocodileHunt_SoundManager.NameOfSounds.LevelFail);
		stopTimer = true;
		MyAdsManager adManager = FindObjectOfType<MyAdsManager> ();
		if(adManager!= null)
		{
			adManager.ShowSimpleAd();
		}
		Time.timeScale = 0;
	}

	//When player click on ok button then it starts playing level and start timer for level...
	public void OkButtonClick()
	{
	Time.timeScale = 1;
		CrocodileHunt_SoundManager.PlaySound(CrocodileHunt_SoundManager.NameOfSounds.Button);
		objectiveDialog.SetActive (false);
		StartCoroutine (UpdateLevelTime ());
	}

	//This function will open pause panel when player click on pause button during gameplay...
	public void PauseButtonListener()
	{
		pausePanel.SetActive (true);
		stopTimer = true;
		// The silent clip replaces the level music on the music source. Resume starts a track
		// again from its beginning.
		CrocodileHunt_SoundManager.PlaySound(CrocodileHunt_SoundManager.NameOfSounds.Silent);
		MyAdsManager adManager = FindObjectOfType<MyAdsManager> ();
		if(adManager!= null)
		{
			adManager.ShowSimpleAd();
		}
		Time.timeScale = 0;
	}

	//When player click on resume button then game starts again and resume the level...
	public void ResumeButtonListener()
	{
		Time.timeScale = 1;
		pausePanel.SetActive (false);
		stopTimer = false;
		// The track depends on the map and on whether the crocodile is in water, matching what the
		// water trigger plays.
		if(levelKey == 0)
		{
			if(player.GetComponent<CrocodileHunt_KeepUp>().inWater == true)
			{
				CrocodileHunt_SoundManager.PlaySound(CrocodileHunt_SoundManager.NameOfSounds.BeachUnderWater);
			}
			else
			{
				CrocodileHunt_SoundManager.PlaySound(CrocodileHunt_SoundManager.NameOfSounds.BeachGamePlay);
			}
		}
		else if(levelKey == 1)
		{
			if(player.GetComponent<CrocodileHunt_KeepUp>().inWater == true)
			{
				CrocodileHunt_SoundManager.PlaySound(CrocodileHunt_SoundManager.NameOfSounds.FarmUnderWater);
			}
			else
			{
				CrocodileHunt_SoundManager.PlaySound(CrocodileHunt_SoundManager.NameOfSounds.FarmGamePlay);
			}
		}
		else if(levelKey == 2)
		{
			if(player.GetComponent<CrocodileHunt_KeepUp>().inWater == true)
			{
				CrocodileHunt_SoundManager.PlaySound(CrocodileHunt_SoundManager.NameOfSounds.JungleUnderWater);
			}
			else
			{
				CrocodileHunt_SoundManager.PlaySound(CrocodileHunt_SoundManager.NameOfSounds.JungleGamePlay);
			}

		}

	}

	//This will be called when player press next button and goes back to level selection screen...
	public void NextButtonClick()
	{
		// Reset before loading because timeScale carries into the next scene.
		Time.timeScale = 1;
		CrocodileHunt_SoundManager.PlaySound(CrocodileHunt_SoundManager.NameOfSounds.Button);
		SceneManager.LoadSceneAsync ("CrocodileHunt_LevelSelection");
	}

	//This function will be called when player click on restart button on level complete or level fail panels.. 
	public void RestartButtonClick()
	{
		Time.timeScale = 1;
		CrocodileHunt_SoundManager.PlaySound(CrocodileHunt_SoundManager.NameOfSounds.Button);
		SceneManager.LoadSceneAsync ("CrocodileHunt_GamePlay");
	}

	//This function will be called when player click on Home button during gameplay..
	public void HomeButtonClick()
	{
		Time.timeScale = 1;
		CrocodileHunt_SoundManager.PlaySound(CrocodileHunt_SoundManager.NameOfSounds.Button);
		SceneManager.LoadSceneAsync ("CrocodileHunt_MainMenu");
	}

}
