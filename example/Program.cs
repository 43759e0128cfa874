// The host's part, as Unity does it: loads each scene by creating its objects with the game's
// behaviours from src/, runs frames on the engine stand-in in stubs/, clicks, moves the crocodile
// and delivers touches, and prints what a player would see after each step.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Each call to Load rebuilds these fields for the scene it builds, and Show reads the four lists
/// to print what is visible, so a field refers only to the scene loaded last.
/// </summary>
class Program
{
	static GameObject root;
	static List<GameObject> panels;
	static List<Text> texts;
	static List<Button> buttons;
	static List<Image> bars;
	static CrocodileHunt_SoundManager soundManager;
	static CrocodileHunt_MainMenu mainMenu;
	static CrocodileHunt_LevelSelection levelSelection;
	static CrocodileHunt_GamePlay gamePlay;
	static CrocodileHunt_ControlsAPI controls;
	static GameObject crocodile, water, man, goat, vehicle, wolf;

	/// <summary>
	/// A fixed script of player actions. Each Show first runs frames for its seconds and then
	/// prints, so every printed state is the one after that wait. A FollowScene comes after each
	/// call that may ask for a new scene, because the engine only records the request.
	/// </summary>
	static void Main()
	{
		// PlayerPrefs lives for the whole process, so clearing it makes every run start with Cash
		// 0 and the unlocked level read with its default of 1.
		PlayerPrefs.DeleteAll();
		Load("CrocodileHunt_MainMenu");
		// At 0.02 seconds a frame, 5.5 seconds is 275 frames.
		Show("Main menu", 5.5f);
		mainMenu.moreApps();
		Show("More apps", 0.1f);
		mainMenu.play();
		Show("Play", 0.1f);
		FollowScene();
		levelSelection.forestLevelClicked(1);
		Show("Level 1 picked", 1f);
		// The two waits add up to 2.1 seconds, the same wait that later level picks use in a
		// single step before FollowScene.
		Show("Loading", 1.1f);
		FollowScene();
		gamePlay.OkButtonClick();
		Show("OK", 3f);
		gamePlay.PauseButtonListener();
		Show("Pause", 2f);
		gamePlay.ResumeButtonListener();
		Show("Resume", 1f);
		// The crocodile is placed at the object before each touch, so code reacting to the trigger
		// finds it where the contact would have happened.
		MoveTo(water.transform.position);
		Touch(crocodile, water, "OnTriggerEnter");
		Show("Into the water", 1f);
		MoveTo(new Vector3(0, 0, 0));
		Touch(crocodile, water, "OnTriggerExit");
		Show("Out of the water", 1f);
		MoveTo(man.transform.position);
		Touch(crocodile, man, "OnTriggerEnter");
		Show("The man is caught", 1f);
		// The man gets two steps, one second and then five, so the printout shows him caught and
		// then eaten.
		Show("The man is eaten", 5f);
		MoveTo(goat.transform.position);
		Touch(crocodile, goat, "OnTriggerEnter");
		Show("The goat is eaten", 4.5f);
		gamePlay.NextButtonClick();
		FollowScene();
		levelSelection.forestLevelClicked(2);
		Show("Level 2 picked", 2.1f);
		FollowScene();
		gamePlay.OkButtonClick();
		MoveTo(vehicle.transform.position);
		Touch(crocodile, vehicle, "OnTriggerEnter");
		Show("The vehicle explodes", 1f);
		Show("The wreck is gone", 2.5f);
		gamePlay.NextButtonClick();
		FollowScene();
		levelSelection.forestLevelClicked(3);
		Show("Level 3 picked", 2.1f);
		FollowScene();
		gamePlay.OkButtonClick();
		Show("The wolf chases", 0.5f);
		Touch(crocodile, wolf, "OnTriggerEnter");
		Show("The wolf bites", 0.1f);
		// Each attack is registered before the next touch, so the second and third touches follow
		// an attack while the first does not.
		controls.RegisterAttackEvent();
		Touch(crocodile, wolf, "OnTriggerEnter");
		Show("Attack: the crocodile bites", 0.1f);
		controls.RegisterAttackEvent();
		Touch(crocodile, wolf, "OnTriggerEnter");
		Show("Attack: the wolf dies", 3.5f);
		gamePlay.NextButtonClick();
		FollowScene();
		levelSelection.forestLevelClicked(1);
		Show("Level 1 picked again", 2.1f);
		FollowScene();
		gamePlay.OkButtonClick();
		// The first levelTime entry is 60. The 62 seconds run here (3100 frames) go past it with
		// no further input.
		Show("Time runs out", 62f);
		gamePlay.HomeButtonClick();
		FollowScene();
	}

	/// <summary>
	/// Loads the scene that the game asked for; the crocodile selection is not in this project.
	/// </summary>
	static void FollowScene()
	{
		// This must be read before Load, because Load's EngineLoop.Clear sets the requested scene
		// back to null.
		string scene = SceneManager.requestedScene;
		if (scene == "CrocodileHunt_CrocodileSelection")
		{
			Console.WriteLine(scene + " is not in this project: going on to the level selection");
			scene = "CrocodileHunt_LevelSelection";
		}
		Load(scene);
		Show("Opens", 0.1f);
	}

	/// <summary>
	/// The root stays inactive while the scene is built, so no behaviour receives Awake or OnEnable
	/// until every field is assigned. At the closing SetActive(true), Wake walks the whole tree and
	/// wakes the behaviours that are now active in the hierarchy. Start is sent only on the first
	/// frame that Show runs.
	/// </summary>
	static void Load(string scene)
	{
		// Clear marks the previous scene's objects destroyed and drops their coroutines, so
		// nothing from the last scene runs on.
		EngineLoop.Clear();
		Console.WriteLine("== " + scene);
		panels = new List<GameObject>();
		texts = new List<Text>();
		buttons = new List<Button>();
		bars = new List<Image>();
		root = new GameObject(scene);
		root.SetActive(false);
		soundManager = Add<CrocodileHunt_SoundManager>("SoundManager");
		soundManager.musicSource = soundManager.gameObject.AddComponent<AudioSource>();
		soundManager.soundSource = soundManager.gameObject.AddComponent<AudioSource>();
		// Every public AudioClip field of the sound manager gets a clip named after the field, so
		// Show can print the playing clip by that name.
		foreach (FieldInfo field in typeof(CrocodileHunt_SoundManager).GetFields().Where(f => f.FieldType == typeof(AudioClip)))
		{
			field.SetValue(soundManager, new AudioClip { name = field.Name });
		}
		Add<MyAdsManager>("AdsManager");
		if (scene == "CrocodileHunt_MainMenu")
		{
			mainMenu = Add<CrocodileHunt_MainMenu>("MainMenu");
			mainMenu.Loading = Panel("Loading", root, false);
		}
		else if (scene == "CrocodileHunt_LevelSelection")
		{
			levelSelection = Add<CrocodileHunt_LevelSelection>("LevelSelection");
			// The three locks start active and the three level buttons are recorded, so Show
			// prints which buttons are interactable.
			levelSelection.locks = new[] { Panel("Lock1", root, true), Panel("Lock2", root, true), Panel("Lock3", root, true) };
			levelSelection.slidesButtons = new[] { AddButton("Level1"), AddButton("Level2"), AddButton("Level3") };
			levelSelection.loading = Panel("Loading", root, false);
			levelSelection.percentage = AddText("Percentage");
		}
		else
		{
			LoadGamePlay();
		}
		root.SetActive(true);
	}

	/// <summary>
	/// All three levels are built into one scene. Each array is ordered level 1, 2, 3, and the
	/// level objects and environments start inactive.
	/// </summary>
	static void LoadGamePlay()
	{
		gamePlay = Add<CrocodileHunt_GamePlay>("GamePlay");
		gamePlay.levelTime = new[] { 60, 90, 120 };
		gamePlay.objectives = new[] { "Eat the man and the goat", "Blow up the jeep", "Kill the wolf" };
		gamePlay.crocodileSkins = new[] { new Material { name = "Green" }, new Material { name = "Brown" }, new Material { name = "Grey" } };
		gamePlay.objectiveDialog = Panel("ObjectiveDialog", root, false);
		gamePlay.levelCompletePanel = Panel("LevelComplete", root, false);
		gamePlay.levelFailPanel = Panel("LevelFail", root, false);
		gamePlay.pausePanel = Panel("Pause", root, false);
		gamePlay.objectiveTextUI = AddText("Objective");
		gamePlay.timeText = AddText("Time");
		gamePlay.killCountTextUI = AddText("Remaining");
		gamePlay.environments = new[] { Panel("Beach", root, false), Panel("Farm", root, false), Panel("Jungle", root, false) };
		// Spawn points are 100 apart on x: 0, 100 and 200.
		gamePlay.spawnPoints = new[] { At("BeachSpawn", root, 0, 0, 0), At("FarmSpawn", root, 100, 0, 0), At("JungleSpawn", root, 200, 0, 0) };

		GameObject mainControls = Make("MainControls", root);
		// The walk joystick must be made before the run joystick, since the animation script takes
		// them as child 0 and child 1 of MainControls; swapping these two lines swaps them.
		Make("WalkJoystick", mainControls).AddComponent<ETCJoystick>();
		Make("RunJoystick", mainControls).AddComponent<ETCJoystick>();
		crocodile = Make("Crocodile", root);
		crocodile.tag = "Player";
		crocodile.AddComponent<Collider>();
		crocodile.AddComponent<CrocodileHunt_KeepUp>();
		CrocodileHunt_AnimationControlScript animation = crocodile.AddComponent<CrocodileHunt_AnimationControlScript>();
		animation.crocodileAnimator = crocodile.AddComponent<Animator>();
		animation.joyStickWalk = mainControls.transform.GetChild(0).gameObject;
		animation.joyStickRun = mainControls.transform.GetChild(1).gameObject;
		gamePlay.player = crocodile;
		gamePlay.crocodileMesh = Make("CrocodileMesh", crocodile);
		gamePlay.crocodileMesh.AddComponent<SkinnedMeshRenderer>();
		GameObject mouth = Make("MouthPoint", crocodile);
		// Bodies that can appear in the mouth, all hidden at first and listed as panels, so one
		// that is shown appears in the printout.
		foreach (string body in new[] { "Man", "Woman", "Boy", "Girl" })
		{
			Panel(body, mouth, false);
		}
		GameObject front = Make("EnemyFollowFrontCollider", crocodile), back = Make("EnemyFollowBackCollider", crocodile);
		GameObject frontFollow = At("FrontFollow", root, 0, 0, 3), backFollow = At("BackFollow", root, 0, 0, -3);
		// Both the front and back colliders get the same four references. The tag is the only
		// thing that tells them apart, and the follow points sit 3 units ahead and 3 units behind
		// on z.
		foreach (GameObject side in new[] { front, back })
		{
			side.tag = side == front ? "PlayerFront" : "PlayerBack";
			side.AddComponent<Collider>();
			CrocodileHunt_EnemyRunAwayScript runAway = side.AddComponent<CrocodileHunt_EnemyRunAwayScript>();
			runAway.playerFront = front;
			runAway.playerBack = back;
			runAway.frontFollow = frontFollow;
			runAway.backFollow = backFollow;
		}

		water = At("Water", root, 10, 0, 0);
		water.tag = "Water";
		water.AddComponent<Collider>();
		CrocodileHunt_WaterTriggerManager waterTrigger = water.AddComponent<CrocodileHunt_WaterTriggerManager>();
		waterTrigger.waterParticles = new[] { Panel("WaterParticles", root, false) };
		// The main camera starts shown and the swim camera hidden. Both are panels, so a switch
		// between them shows up in the printout.
		waterTrigger.mainCamera = Panel("MainCamera", root, true);
		waterTrigger.swimCamera = Panel("SwimCamera", root, false);

		GameObject level1 = Panel("Level1", root, false), level2 = Panel("Level2", root, false), level3 = Panel("Level3", root, false);
		gamePlay.levels = new[] { level1, level2, level3 };
		// The man sits under level1/People/Walkers and the goat under level1/Animals/Herd, two
		// levels below the group, where the tests look them up.
		man = Target<CrocodileHunt_PeoplesAnimation>("Man", Make("Walkers", Make("People", level1)), mouth, mainControls);
		Make("Body", man).AddComponent<SkinnedMeshRenderer>();
		goat = Target<CrocodileHunt_FarmAnimalsAnimation>("Goat", Make("Herd", Make("Animals", level1)), mouth, mainControls);
		CrocodileHunt_LevelHandler handler = level1.AddComponent<CrocodileHunt_LevelHandler>();
		handler.targetsToKill = new[] { man, goat };

		// The jeep's driver is active itself but hidden while Level2 is inactive, because Show
		// lists only panels active in the hierarchy.
		vehicle = At("Jeep", level2, 30, 0, 0);
		vehicle.AddComponent<Collider>();
		vehicle.AddComponent<MeshRenderer>();
		vehicle.AddComponent<MapMarker>();
		vehicle.AddComponent<SWS.splineMove>();
		CrocodileHunt_Explode explode = vehicle.AddComponent<CrocodileHunt_Explode>();
		explode.driver = Panel("Driver", vehicle, true);
		explode.explodedBike = Panel("Wreck", level2, false);
		explode.explosionParticles = Panel("Explosion", level2, false);
		explode.mainControls = mainControls;
		explode.gamePlayScript = gamePlay.gameObject;
		handler = level2.AddComponent<CrocodileHunt_LevelHandler>();
		handler.levelType = CrocodileHunt_LevelHandler.LevelTypeEnum.Explosion;
		handler.targetsToExplode = new[] { vehicle };

		wolf = At("Wolf", level3, 100, 0, 4);
		wolf.tag = "Wolf";
		wolf.AddComponent<Collider>();
		wolf.AddComponent<Animator>();
		wolf.AddComponent<MapMarker>();
		CrocodileHunt_FightControlScript fight = wolf.AddComponent<CrocodileHunt_FightControlScript>();
		fight.enemyAnimatorScript = wolf.AddComponent<CrocodileHunt_FarmAnimalsAnimation>();
		fight.gamePlayScript = gamePlay.gameObject;
		fight.crocodile = crocodile;
		fight.enemyDamage = 0.5f;
		// The wolf is at (100, 0, 4), and its two follow points are 5 units on either side of it
		// on x, at z 5.
		fight.enemyFollowPoint = new[] { At("WolfFollow1", level3, 105, 0, 5), At("WolfFollow2", level3, 95, 0, 5) };
		fight.wolfIcon = Panel("WolfIcon", root, false);
		fight.bearIcon = Panel("BearIcon", root, false);
		fight.sharkIcon = Panel("SharkIcon", root, false);
		GameObject crocodileBar = Panel("CrocodileHealth", root, false), wolfBar = Panel("WolfHealth", root, false);
		fight.crocodileHealthBar = crocodileBar.AddComponent<Image>();
		fight.enemyHealthBar = wolfBar.AddComponent<Image>();
		// The bars start at 0.9 and 0.5. fillAmount is clamped to 0..1, so no amount of damage
		// takes them below 0.
		fight.crocodileHealthBar.fillAmount = 0.9f;
		fight.enemyHealthBar.fillAmount = 0.5f;
		// Only these two bars are recorded, so health lines appear only in gameplay and only while
		// either bar is active in the hierarchy.
		bars.AddRange(new[] { fight.crocodileHealthBar, fight.enemyHealthBar });
		handler = level3.AddComponent<CrocodileHunt_LevelHandler>();
		handler.levelType = CrocodileHunt_LevelHandler.LevelTypeEnum.Fight;
		handler.enemiesToFight = new[] { wolf };
		handler.healthBars = new[] { crocodileBar, wolfBar };
		controls = Add<CrocodileHunt_ControlsAPI>("Controls");
		controls.enemies = new[] { wolf };
	}

	/// <summary>
	/// A man or a goat, two levels under its group, walking its path until caught.
	/// </summary>
	static GameObject Target<TAnimation>(string name, GameObject group, GameObject mouth, GameObject mainControls) where TAnimation : MonoBehaviour, new()
	{
		// Both targets stand at x 20; the man is at z 5 and every other name at z -5. The tag is
		// set to the name.
		GameObject target = At(name, group, 20, 0, name == "Man" ? 5 : -5);
		target.tag = name;
		target.AddComponent<Collider>();
		target.AddComponent<Animator>();
		target.AddComponent<MapMarker>();
		target.AddComponent<SWS.splineMove>();
		target.AddComponent<TAnimation>();
		CrocodileHunt_Alert alert = target.AddComponent<CrocodileHunt_Alert>();
		alert.gamePlayScript = gamePlay.gameObject;
		alert.mainControls = mainControls;
		alert.crocodile = crocodile;
		alert.eatPosition = mouth;
		return target;
	}

	static GameObject Make(string name, GameObject parent)
	{
		// Setting the parent calls Wake on the new object, which does nothing while the root is
		// inactive.
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		return go;
	}

	static T Add<T>(string name) where T : Component, new()
	{
		return Make(name, root).AddComponent<T>();
	}

	static GameObject At(string name, GameObject parent, float x, float y, float z)
	{
		GameObject go = Make(name, parent);
		go.transform.position = new Vector3(x, y, z);
		return go;
	}

	/// <summary>
	/// An object whose showing the player sees and the example prints.
	/// </summary>
	static GameObject Panel(string name, GameObject parent, bool active)
	{
		// Every panel is recorded for Show, whatever its starting state.
		GameObject panel = Make(name, parent);
		panel.SetActive(active);
		panels.Add(panel);
		return panel;
	}

	static Text AddText(string name)
	{
		Text text = Add<Text>(name);
		texts.Add(text);
		return text;
	}

	static Button AddButton(string name)
	{
		Button button = Add<Button>(name);
		buttons.Add(button);
		return button;
	}

	/// <summary>
	/// Where the joystick would take the crocodile: it walks there.
	/// </summary>
	static void MoveTo(Vector3 position)
	{
		// The position is set before Walk is called, so Walk runs with the crocodile already at
		// its new place.
		crocodile.transform.position = position;
		crocodile.GetComponent<CrocodileHunt_AnimationControlScript>().Walk();
	}

	/// <summary>
	/// Sends the trigger message to both objects, each with the other's collider, as physics does.
	/// </summary>
	static void Touch(GameObject a, GameObject b, string message)
	{
		// a receives the message before b. Every behaviour on each object gets it, with the other
		// object's collider as the argument wherever the method takes one.
		a.SendMessage(message, b.GetComponent<Collider>());
		b.SendMessage(message, a.GetComponent<Collider>());
	}

	static void Show(string step, float seconds)
	{
		EngineLoop.Run(seconds);
		AudioSource music = soundManager.musicSource, effect = soundManager.soundSource;
		Console.WriteLine("-- " + step);
		Console.WriteLine("   shows: " + string.Join(", ", panels.Where(p => p.activeInHierarchy).Select(p => p.name)));
		// Only the level selection records buttons, so this line is skipped in the other scenes.
		if (buttons.Count > 0)
		{
			Console.WriteLine("   buttons enabled: " + string.Join(", ", buttons.Where(b => b.interactable).Select(b => b.name)));
		}
		if (bars.Any(bar => bar.gameObject.activeInHierarchy))
		{
			Console.WriteLine("   health: " + string.Join(", ", bars.Select(bar => bar.name + " " + bar.fillAmount)));
		}
		Console.WriteLine("   " + string.Join(", ", texts.Select(t => t.name + " '" + t.text + "'")));
		// The clip name is read only while the source is playing. AudioSource.Play sets isPlaying
		// only when a clip is set, so the name is never read from a null clip.
		Console.WriteLine("   music: " + (music.isPlaying ? music.clip.name + (music.volume == 0 ? " (silent)" : "") : "none") + "; effect: " + (effect.isPlaying ? effect.clip.name : "none"));
		Console.WriteLine("   Cash " + PlayerPrefs.GetInt("Cash") + ", levels unlocked " + PlayerPrefs.GetInt("CrocodileHunt_LevelUnlocked", 1));
	}
}
