using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class CrocodileHunt_MainMenu : MonoBehaviour
{
	public GameObject Loading;

	// Use this for initialization
	void Awake()
	{
		// timeScale carries over from the previous scene, where panels leave it at 0.
		Time.timeScale = 1;
		Loading.SetActive (false);
	}

	//Shows the ads and plays the main menu music...
	void Start()
	{
		Time.timeScale = 1;
		MyAdsManager adManager = FindObjectOfType<MyAdsManager> ();
	// The banner shows at once; the full-screen ad follows after 5 real seconds.
	StartCoroutine(showAD(5));
		if(adManager!= null)
		{
			adManager.ShowBannerAd();
		}
		CrocodileHunt_SoundManager.PlaySound(CrocodileHunt_SoundManager.NameOfSounds.MainMenu);
	
	}

	//Play button listener to switch to crocodile selection screen...
	public void play()
	{
		CrocodileHunt_SoundManager.PlaySound(CrocodileHunt_SoundManager.NameOfSounds.Button);
		// The loading panel stays up while the next scene loads in the background.
		Loading.SetActive (true);
		SceneManager.LoadSceneAsync("CrocodileHunt_CrocodileSelection");
	}

	IEnumerator playmainMenu(float delay)
	{
		yield return new WaitForSeconds(delay);
		CrocodileHunt_SoundManager.PlaySound(CrocodileHunt_SoundManager.NameOfSounds.MainMenu);
	}

	//Opens the more apps link in browser 
	public void moreApps()
	{
		CrocodileHunt_SoundManager.PlaySound(CrocodileHunt_SoundManager.NameOfSounds.Button);
		Application.OpenURL("https://play.google.com/store/apps/developer?id=Sample+Studio");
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
