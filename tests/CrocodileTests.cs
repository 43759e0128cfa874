/*
 * Checks the crocodile's own components in a built gameplay scene. It covers the animation
 * script's state methods, joystick toggle and animator settings; the water trigger's switch of
 * music, cameras, particles and swim flags; the floor resetting the crocodile's rotation; and the
 * sound manager sending each sound id to the music or effect source. Each test builds its scene
 * through Scenes and calls Play to run the first frame. It then drives the components directly or
 * through Touch.
 */
using System;
using UnityEngine;
using Xunit;
using static Scenes;
using Sounds = CrocodileHunt_SoundManager.NameOfSounds;

public class CrocodileTests
{
	/// <summary>
	/// xUnit creates a new instance for each test, so calling New here gives every test an empty
	/// scene, cleared PlayerPrefs and a timeScale of 1.
	/// </summary>
	public CrocodileTests()
	{
		New();
	}

	[Fact]
	public void EachStateSetsOneAnimatorBoolAndTheToggleSwapsJoysticks()
	{
		GamePlay(1, 1);
		Play();
		CrocodileHunt_AnimationControlScript crocodileScript = crocodile.GetComponent<CrocodileHunt_AnimationControlScript>();
		// On lists every state bool that is true, so each check also proves the previous state's
		// bool was cleared; after the first frame only isIdle is set.
		Assert.Equal(new[] { "isIdle" }, On(CrocodileAnimator));
		crocodileScript.Walk();
		Assert.Equal(new[] { "isWalk" }, On(CrocodileAnimator));
		crocodileScript.Run();
		Assert.Equal(new[] { "isRun" }, On(CrocodileAnimator));
		// With doSwim set, both Walk and Run end in isSwim, the same state that entering water
		// produces.
		crocodileScript.doSwim = true;
		crocodileScript.Walk();
		Assert.Equal(new[] { "isSwim" }, On(CrocodileAnimator));
		crocodileScript.Run();
		Assert.Equal(new[] { "isSwim" }, On(CrocodileAnimator));
		crocodileScript.Attack();
		Assert.Equal(new[] { "isAttack" }, On(CrocodileAnimator));
		// Effect reads the clip name on the sound source, so attacking and swallowing are also
		// checked to play their own sound.
		Assert.Equal("crocodileAttack", Effect);
		crocodileScript.Swallow();
		Assert.Equal(new[] { "isSwallow" }, On(CrocodileAnimator));
		Assert.Equal("eatSound", Effect);

		// The first toggle shows the walk joystick, hides the run one and returns the animator to
		// CrocodileIdle; the second toggle reverses the joysticks.
		crocodileScript.ToggleJoyStick();
		Assert.True(crocodileScript.joyStickWalk.activeSelf);
		Assert.False(crocodileScript.joyStickRun.activeSelf);
		Assert.True(CrocodileAnimator.GetCurrentAnimatorStateInfo(0).IsName("CrocodileIdle"));
		crocodileScript.ToggleJoyStick();
		Assert.False(crocodileScript.joyStickWalk.activeSelf);
		Assert.True(crocodileScript.joyStickRun.activeSelf);
		// Both values pass through unchanged: 1.5 becomes Animator.speed and -1 becomes the
		// Direction float.
		crocodileScript.ChangeAnimationSpeed(1.5f);
		crocodileScript.ChangeWalkDirection(-1f);
		Assert.Equal(1.5f, CrocodileAnimator.speed);
		Assert.Equal(-1f, CrocodileAnimator.GetFloat("Direction"));
	}

	[Fact]
	public void WaterSwitchesToSwimmingAndTheFloorSetsTheCrocodileUpright()
	{
		GamePlay(1, 1);
		// The man gives a second body in the water, so the test can show that a non-player leaving
		// leaves music and swimming as they were.
		CrocodileHunt_Alert man = Catchable<CrocodileHunt_PeoplesAnimation>(1, "People", "Man");
		GameObject water = Tagged("Water");
		// The particles and swim camera start inactive and the main camera active, so each
		// assertion after the touch sees a real change of state.
		CrocodileHunt_WaterTriggerManager waterTrigger = water.AddComponent<CrocodileHunt_WaterTriggerManager>();
		waterTrigger.waterParticles = new[] { Make("Particles", null, false) };
		waterTrigger.mainCamera = Make("MainCamera");
		waterTrigger.swimCamera = Make("SwimCamera", null, false);
		Play();
		CrocodileHunt_AnimationControlScript crocodileScript = crocodile.GetComponent<CrocodileHunt_AnimationControlScript>();
		CrocodileHunt_KeepUp keepUp = crocodile.GetComponent<CrocodileHunt_KeepUp>();
		// Level 1 is on the beach map, so entering water plays beachUnderWater, shows particles
		// and the swim camera, hides the main camera and sets both swim flags.
		Touch(crocodile, water);
		Assert.Equal("beachUnderWater", Music);
		Assert.True(waterTrigger.waterParticles[0].activeSelf);
		Assert.True(waterTrigger.swimCamera.activeSelf);
		Assert.False(waterTrigger.mainCamera.activeSelf);
		Assert.True(crocodileScript.doSwim);
		Assert.True(keepUp.inWater);
		// Only the crocodile's exit undoes the water state; the man's exit changes nothing.
		Touch(man.gameObject, water, "OnTriggerExit");
		Assert.Equal("beachUnderWater", Music);
		Assert.True(crocodileScript.doSwim);
		Touch(crocodile, water, "OnTriggerExit");
		Assert.Equal("beachGamePlay", Music);
		Assert.False(waterTrigger.waterParticles[0].activeSelf);
		Assert.False(waterTrigger.swimCamera.activeSelf);
		Assert.True(waterTrigger.mainCamera.activeSelf);
		Assert.False(crocodileScript.doSwim);
		Assert.False(keepUp.inWater);

		// A 180° turn about x points the crocodile's up vector downward; touching the floor sets
		// all Euler angles to zero, so up.y is back to 1.
		crocodile.transform.rotation = new Quaternion { eulerAngles = new Vector3(180, 0, 0) };
		Assert.True(Vector3.Dot(crocodile.transform.up, Vector3.down) > 0);
		Touch(crocodile, Tagged("Floor"));
		Assert.Equal(new Vector3(0, 0, 0), crocodile.transform.rotation.eulerAngles);
		Assert.Equal(1f, crocodile.transform.up.y, 5);
	}

	[Fact]
	public void EachSoundPlaysItsClipOnItsSource()
	{
		Play();
		foreach (Sounds id in Enum.GetValues<Sounds>())
		{
			// The ids up to BeachUnderWater, plus MainMenu, LevelComplete, LevelFail and Silent,
			// are expected on the music source; every other id goes to the effect source.
			bool music = id <= Sounds.BeachUnderWater || id == Sounds.MainMenu || id == Sounds.LevelComplete || id == Sounds.LevelFail || id == Sounds.Silent;
			CrocodileHunt_SoundManager.PlaySound(id);
			AudioSource source = music ? sound.musicSource : sound.soundSource;
			// New names each clip after its field, so matching the id's name while ignoring case
			// shows that each id picks its own clip.
			Assert.Equal(id.ToString(), source.clip.name, ignoreCase: true);
			Assert.True(source.isPlaying);
			// Music loops except for LevelComplete and LevelFail, effects never loop, and Silent
			// plays at volume 0 while every other id plays at 1.
			Assert.Equal(music && id != Sounds.LevelComplete && id != Sounds.LevelFail, source.loop);
			Assert.Equal(id == Sounds.Silent ? 0f : 1f, source.volume);
		}
	}
}
