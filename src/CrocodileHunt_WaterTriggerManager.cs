using UnityEngine;

/// <summary>
/// Water volume that switches the crocodile between walking and swimming: music, particles, camera
/// and the swim flag.
/// </summary>
public class CrocodileHunt_WaterTriggerManager : MonoBehaviour 
{
	public GameObject[] waterParticles;
	public GameObject mainCamera,swimCamera;
	CrocodileHunt_AnimationControlScript animControlScript;
	CrocodileHunt_GamePlay gamePlayScript;

	//Initializing scripts...
	void Awake () 
	{
		// Looked up once, so the scene needs one of each script.
		animControlScript = FindObjectOfType<CrocodileHunt_AnimationControlScript> ();
		gamePlayScript = FindObjectOfType<CrocodileHunt_GamePlay> ();
	}

	//When player enter in water then this will give input to animation to play swim animation and disable the walking animation...
	//It also enable the water particals and change maincamera to swimcamera and play the sound when player enter in water...
	void OnTriggerEnter(Collider other)
	{
		if (other.tag.Equals ("Player")) 
		{
			// The under-water track for the current map replaces the map music on the music
			// source.
			if(gamePlayScript.levelKey == 0)
			{
				CrocodileHunt_SoundManager.PlaySound(CrocodileHunt_SoundManager.NameOfSounds.BeachUnderWater);
			}
			else if(gamePlayScript.levelKey == 1)
			{
				CrocodileHunt_SoundManager.PlaySound(CrocodileHunt_SoundManager.NameOfSounds.FarmUnderWater);
			}
			else if(gamePlayScript.levelKey == 2)
			{
				CrocodileHunt_SoundManager.PlaySound(CrocodileHunt_SoundManager.NameOfSounds.JungleUnderWater);
			}
			for(int i = 0; i<waterParticles.Length; i++)
			{
				waterParticles [i].SetActive (true);
			}
			swimCamera.SetActive (true);
			mainCamera.SetActive (false);
			// The swim camera is enabled before the main camera is turned off.
			animControlScript.doSwim = true;
		}
	}

	//When player exit from water then this function will play the walking animation and disable the swim animation..
	//It also disables the water particles, change camera from swim camera to main camera...
	void OnTriggerExit(Collider other)
	{
		// Only the player leaving restores the map music, particles, main camera and walking.
		if (other.tag.Equals ("Player")) 
		{
			if(gamePlayScript.levelKey == 0)
			{
				CrocodileHunt_SoundManager.PlaySound(CrocodileHunt_SoundManager.NameOfSounds.BeachGamePlay);
			}
			else if(gamePlayScript.levelKey == 1)
			{
				CrocodileHunt_SoundManager.PlaySound(CrocodileHunt_SoundManager.NameOfSounds.FarmGamePlay);
			}
			else if(gamePlayScript.levelKey == 2)
			{
				CrocodileHunt_SoundManager.PlaySound(CrocodileHunt_SoundManager.NameOfSounds.JungleGamePlay);
			}
			for (int i = 0; i < waterParticles.Length; i++) 
			{
				waterParticles [i].SetActive (false);
			}
			mainCamera.SetActive (true);
			swimCamera.SetActive (false);
			animControlScript.doSwim = false;
		}
	}
}
