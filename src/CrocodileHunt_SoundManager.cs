/*
 * A single scene-wide manager plays every named game sound through one of two AudioSources.
 * PlaySound maps each NameOfSounds value to its clip field: map and menu music, the level result
 * jingles and Silent go to musicSource, while button, scream, animal, attack, eat and explosion
 * clips go to soundSource. Instance is set in OnEnable, so a manager must be enabled in the scene
 * before any other script calls PlaySound, and the last one enabled receives every call. Each
 * source holds one clip, so a new request on a source replaces whatever that source was playing.
 */
using UnityEngine;

public class CrocodileHunt_SoundManager : MonoBehaviour 
{
	public enum NameOfSounds{ 
		FarmGamePlay, FarmUnderWater, JungleGamePlay, 
		JungleUnderWater, BeachGamePlay, BeachUnderWater, 
		Button, MainMenu, LevelComplete, LevelFail, Silent, 
		WomanScream, ManScream, GoatSound, ChickenSound, CowSound, 
		DeerSound, IbexSound, BoarSound ,EatSound,CrocodileAttack, SharkAttack, WolfAttack, BearAttack, ExplosionSound,
		CrocodileScream, SharkScream, WolfScream, BearScream};
	public AudioClip farmGameplay, farmUnderwater;
	public AudioClip jungleGamePlay, jungleUnderWater;
	public AudioClip beachGamePlay, beachUnderWater;
	public AudioClip button, MainMenu,LevelComplete,LevelFail,silent;
	public AudioClip womanScream, manScream;
	public AudioClip goatSound, chickenSound, cowSound, deerSound, ibexSound, boarSound;
	public AudioClip crocodileAttack, sharkAttack, wolfAttack, bearAttack, eatSound;
	public AudioClip crocodileScream, sharkScream, wolfScream, bearScream;
	public AudioClip explosionSound;
	public AudioSource soundSource,musicSource;
	/// <summary>
	/// Read by the static PlaySound on every call; it stays null until some manager has run
	/// OnEnable.
	/// </summary>
	public static CrocodileHunt_SoundManager Instance;

	//Asssign values...
	void OnEnable () 
	{
		Instance = this;
	}


	/// <summary>
	/// Every NameOfSounds value has its own case. Music cases loop, except LevelComplete and
	/// LevelFail, which play once, and every effect case plays once at full volume.
	/// </summary>
	public static void PlaySound(NameOfSounds id)
	{
		switch (id) 
		{
		case NameOfSounds.BeachGamePlay:
			Instance.playMusic (Instance.beachGamePlay, 1f, true);
			break;
		case NameOfSounds.BeachUnderWater:
			Instance.playMusic (Instance.beachUnderWater, 1f, true);
			break;
		case NameOfSounds.FarmGamePlay:
			Instance.playMusic (Instance.farmGameplay, 1f, true);
			break;
		case NameOfSounds.FarmUnderWater:
			Instance.playMusic (Instance.farmUnderwater, 1f, true);
			break;
		case NameOfSounds.JungleGamePlay:
			Instance.playMusic (Instance.jungleGamePlay, 1f, true);
			break;
		case NameOfSounds.JungleUnderWater:
			Instance.playMusic (Instance.jungleUnderWater, 1f, true);
			break;
		// The button click shares soundSource with the effects, so pressing a button cuts off any
		// scream or attack still sounding.
		case NameOfSounds.Button:
			Instance.playSound (Instance.button, 1f, false);
			break;
		case NameOfSounds.MainMenu:
			Instance.playMusic (Instance.MainMenu, 1f, true);
			break;
		case NameOfSounds.LevelComplete:
			Instance.playMusic (Instance.LevelComplete, 1f, false);
			break;
		case NameOfSounds.LevelFail:
			Instance.playMusic (Instance.LevelFail, 1f, false);
			break;
		// Silent keeps musicSource looping a clip at zero volume, which stops the current music,
		// as the pause button does; resuming then picks the map music again.
		case NameOfSounds.Silent:
			Instance.playMusic (Instance.silent, 0f, true);
			break;
		case NameOfSounds.WomanScream:
			Instance.playSound (Instance.womanScream, 1f, false);
			break;
		case NameOfSounds.ManScream:
			Instance.playSound (Instance.manScream, 1f, false);
			break;
		case NameOfSounds.GoatSound:
			Instance.playSound (Instance.goatSound, 1f, false);
			break;
		case NameOfSounds.ChickenSound:
			Instance.playSound (Instance.chickenSound, 1f, false);
			break;
		case NameOfSounds.CowSound:
			Instance.playSound (Instance.cowSound, 1f, false);
			break;
		case NameOfSounds.DeerSound:
			Instance.playSound (Instance.deerSound, 1f, false);
			break;
		case NameOfSounds.IbexSound:
			Instance.playSound (Instance.ibexSound, 1f, false);
			break;
		case NameOfSounds.BoarSound:
			Instance.playSound (Instance.boarSound, 1f, false);
			break;
		case NameOfSounds.EatSound:
			Instance.playSound (Instance.eatSound, 1f, false);
			break;
		case NameOfSounds.CrocodileAttack:
			Instance.playSound (Instance.crocodileAttack, 1f, false);
			break;
		case NameOfSounds.SharkAttack:
			Instance.playSound (Instance.sharkAttack, 1f, false);
			break;
		case NameOfSounds.WolfAttack:
			Instance.playSound (Instance.wolfAttack, 1f, false);
			break;
		case NameOfSounds.BearAttack:
			Instance.playSound (Instance.bearAttack, 1f, false);
			break;
		case NameOfSounds.ExplosionSound:
			Instance.playSound (Instance.explosionSound, 1f, false);
			break;
		case NameOfSounds.CrocodileScream:
			Instance.playSound (Instance.crocodileScream, 1f, false);
			break;
		case NameOfSounds.SharkScream:
			Instance.playSound (Instance.sharkScream, 1f, false);
			break;
		case NameOfSounds.WolfScream:
			Instance.playSound (Instance.wolfScream, 1f, false);
			break;
		case NameOfSounds.BearScream:
			Instance.playSound (Instance.bearScream, 1f, false);
			break;
		}
	}

	//This function plays the sound...
	void playSound(AudioClip sound,float volume,bool isLoop)
	{
		// Assigning a new clip and calling Play restarts the source, so two effects never overlap
		// and the later call wins.
		soundSource.clip = sound;
		soundSource.volume = volume;
		soundSource.loop = isLoop;
		soundSource.Play ();
	}
	/// <summary>
	/// Mirrors playSound on the separate musicSource, which lets one music track and one effect
	/// sound at the same time.
	/// </summary>
	void playMusic(AudioClip sound,float volume,bool isLoop)
	{
		musicSource.clip = sound;
		musicSource.volume = volume;
		musicSource.loop = isLoop;
		musicSource.Play ();
	}

}
