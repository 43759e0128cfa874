using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;
using System.Collections;


/// <summary>
/// Level grid: shows unlock state, stores the chosen level number and shows a timed loading screen
/// before the gameplay scene.
/// </summary>
public class CrocodileHunt_LevelSelection : MonoBehaviour
{
	public GameObject[] locks;
	public Button[] slidesButtons;
	public GameObject loading;
	public Text percentage;
	int totalUnlockedLevel;


	// Starts the timer and loads and unlocks the levels...
	void Start()
	{
		Time.timeScale = 1;
	// Real-time wait, so the ad still shows after 5 seconds even at timeScale 0.
	StartCoroutine(showAD(5));
		loading.SetActive(false);
		checkUnlockLevels();
		CrocodileHunt_SoundManager.PlaySound(CrocodileHunt_SoundManager.NameOfSounds.MainMenu);
	}

	//Checks whether a level is unlocked or not... 
	void checkUnlockLevels()
	{
		totalUnlockedLevel = PlayerPrefs.GetInt ("CrocodileHunt_LevelUnlocked", 1);
		// Entry i belongs to level i + 1. Example: with 3 unlocked, locks 0 to 2 are hidden and
		// buttons from index 3 on are disabled.
		for(int i = 0; i < totalUnlockedLevel && i < locks.Length; i++)
		{
			locks [i].SetActive (false);
		}
		for(int i = 0; i < slidesButtons.Length; i++)
		{
			if (i >= totalUnlockedLevel) 
			{
				slidesButtons [i].interactable = false; 
			}
		}
	}

	//When player click onlevel button then it'll assign the selected level number to a int 
	//and call the IENumerator function play to load gameplay screen...
	public void forestLevelClicked(int index){
		Debug.Log (index);
		CrocodileHunt_SoundManager.PlaySound(CrocodileHunt_SoundManager.NameOfSounds.Button);
	// index must be the 1-based level number, since the gameplay scene subtracts 1 to find the
	// level object.
	PlayerPrefs.SetInt ("CrocodileHunt_SelectedLevel", index);
	StartCoroutine(play());
	}

	//load main menu
	public void Home() {
		CrocodileHunt_SoundManager.PlaySound(CrocodileHunt_SoundManager.NameOfSounds.Button);
		SceneManager.LoadSceneAsync ("CrocodileHunt_MainMenu");
	}

	//loads the selected level...
	IEnumerator play()
	{
		CrocodileHunt_SoundManager.PlaySound(CrocodileHunt_SoundManager.NameOfSounds.Button);
		StartCoroutine(UpdatePercentage());
		loading.SetActive(true);
		// The loading screen shows for 2 real seconds before the scene load starts.
		yield return new WaitForSecondsRealtime (2f);
		SceneManager.LoadSceneAsync("CrocodileHunt_GamePlay");
	}

	public void playuttonlicked()
	{
		// Loads whichever level was stored last, or level 1 if none.
		StartCoroutine(play());
	}

	//Unlock all button listener, only plays the button sound...
	public void UnlockAll()
	{
		CrocodileHunt_SoundManager.PlaySound(CrocodileHunt_SoundManager.NameOfSounds.Button);
	}

	//Update the percentage shown on loading screen...
	IEnumerator UpdatePercentage()
	{
		// Counts 0 to 99% over at least a second. It is a timed display, not load progress.
		for (int i = 0; i < 100; i++) 
		{
			percentage.text = i + "%";
			yield return new WaitForSecondsRealtime (0.01f);
		}
	}
	
	IEnumerator showAD(float delay)
	{
		yield return new WaitForSecondsRealtime (delay);
		MyAdsManager adManager = FindObjectOfType<MyAdsManager> ();
		if(adManager!= null)
		{
			adManager.ShowSimpleAd();
		}
	}
}
