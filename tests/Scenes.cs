using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Builds the parts of a scene that a test needs, with their fields set as the scene's inspector
/// sets them. Every scene holds the sound manager and the ad manager.
/// </summary>
static class Scenes
{
	public static GameObject root, crocodile, mainControls;
	public static CrocodileHunt_SoundManager sound;
	public static CrocodileHunt_GamePlay game;

	public static void New()
	{
		EngineLoop.Clear();
		PlayerPrefs.DeleteAll();
		Time.timeScale = 1;
		root = new GameObject("Scene");
		root.SetActive(false);
		sound = Make("SoundManager").AddComponent<CrocodileHunt_SoundManager>();
		sound.musicSource = sound.gameObject.AddComponent<AudioSource>();
		sound.soundSource = sound.gameObject.AddComponent<AudioSource>();
		foreach (FieldInfo field in typeof(CrocodileHunt_SoundManager).GetFields().Where(f => f.FieldType == typeof(AudioClip)))
		{
			field.SetValue(sound, new AudioClip { name = field.Name });
		}
		Make("AdsManager").AddComponent<MyAdsManager>();
	}

	public static GameObject Make(string name, GameObject parent = null, bool active = true)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = (parent ?? root).transform;
		go.SetActive(active);
		return go;
	}

	/// <summary>
	/// Loads the scene and runs its first frame.
	/// </summary>
	public static void Play()
	{
		root.SetActive(true);
		EngineLoop.Run(0.02f);
	}

	public static string Music
	{
		get { return sound.musicSource.clip?.name; }
	}

	public static string Effect
	{
		get { return sound.soundSource.clip?.name; }
	}

	public static string Printed(Action action)
	{
		TextWriter console = Console.Out;
		StringWriter printed = new StringWriter();
		Console.SetOut(printed);
		try
		{
			action();
		}
		finally
		{
			Console.SetOut(console);
		}
		return printed.ToString();
	}

	/// <summary>
	/// The crocodile's state bools that are set.
	/// </summary>
	public static string[] On(Animator animator)
	{
		return new[] { "isIdle", "isWalk", "isRun", "isAttack", "isDie", "isSwim", "isSwallow", "isBite" }.Where(animator.GetBool).ToArray();
	}

	public static Animator CrocodileAnimator
	{
		get { return crocodile.GetComponent<Animator>(); }
	}

	/// <summary>
	/// Whether the walk and the run joystick are turned on.
	/// </summary>
	public static bool[] Joysticks
	{
		get { return new[] { 0, 1 }.Select(i => mainControls.transform.GetChild(i).GetComponent<ETCJoystick>().activated).ToArray(); }
	}

	/// <summary>
	/// Sends the trigger message to both objects, each with the other's collider, as physics does.
	/// </summary>
	public static void Touch(GameObject a, GameObject b, string message = "OnTriggerEnter")
	{
		a.SendMessage(message, b.GetComponent<Collider>());
		b.SendMessage(message, a.GetComponent<Collider>());
	}

	public static GameObject Tagged(string tag, GameObject parent = null)
	{
		GameObject go = Make(tag, parent);
		go.tag = tag;
		go.AddComponent<Collider>();
		return go;
	}

	/// <summary>
	/// The gameplay scene with empty Kill levels, 60 s each, the three maps, the crocodile with its
	/// mouth point and follow colliders, and the two joysticks; selectedLevel is stored as the level
	/// selection stores it.
	/// </summary>
	public static CrocodileHunt_GamePlay GamePlay(int levelCount, int selectedLevel)
	{
		PlayerPrefs.SetInt("CrocodileHunt_SelectedLevel", selectedLevel);
		game = Make("GamePlay").AddComponent<CrocodileHunt_GamePlay>();
		game.levels = Enumerable.Range(1, levelCount).Select(level => Make("Level" + level, null, false)).ToArray();
		foreach (GameObject level in game.levels)
		{
			CrocodileHunt_LevelHandler handler = level.AddComponent<CrocodileHunt_LevelHandler>();
			handler.targetsToKill = handler.targetsToExplode = handler.enemiesToFight = handler.healthBars = new GameObject[0];
		}
		game.levelTime = Enumerable.Repeat(60, levelCount).ToArray();
		game.objectives = Enumerable.Range(1, levelCount).Select(level => "Objective " + level).ToArray();
		game.crocodileSkins = new[] { new Material(), new Material() };
		game.objectiveDialog = Make("ObjectiveDialog", null, false);
		game.levelCompletePanel = Make("LevelComplete", null, false);
		game.levelFailPanel = Make("LevelFail", null, false);
		game.pausePanel = Make("Pause", null, false);
		game.objectiveTextUI = Make("Objective").AddComponent<Text>();
		game.timeText = Make("Time").AddComponent<Text>();
		game.killCountTextUI = Make("Remaining").AddComponent<Text>();
		game.environments = new[] { Make("Beach"), Make("Farm"), Make("Jungle") };
		game.spawnPoints = new[] { Make("BeachSpawn"), Make("FarmSpawn"), Make("JungleSpawn") };
		for (int i = 0; i < 3; i++)
		{
			game.spawnPoints[i].transform.position = new Vector3(100 * i, 0, 0);
		}

		mainControls = Make("MainControls");
		Make("WalkJoystick", mainControls).AddComponent<ETCJoystick>();
		Make("RunJoystick", mainControls).AddComponent<ETCJoystick>();
		crocodile = Tagged("Player");
		crocodile.AddComponent<CrocodileHunt_KeepUp>();
		CrocodileHunt_AnimationControlScript animation = crocodile.AddComponent<CrocodileHunt_AnimationControlScript>();
		animation.crocodileAnimator = crocodile.AddComponent<Animator>();
		animation.joyStickWalk = mainControls.transform.GetChild(0).gameObject;
		animation.joyStickRun = mainControls.transform.GetChild(1).gameObject;
		game.player = crocodile;
		game.crocodileMesh = Make("CrocodileMesh", crocodile);
		game.crocodileMesh.AddComponent<SkinnedMeshRenderer>();
		GameObject mouth = Make("MouthPoint", crocodile);
		foreach (string body in new[] { "Man", "Woman", "Boy", "Girl" })
		{
			Make(body, mouth, false);
		}
		GameObject front = Tagged("PlayerFront", crocodile), back = Tagged("PlayerBack", crocodile);
		front.name = "EnemyFollowFrontCollider";
		back.name = "EnemyFollowBackCollider";
		GameObject frontFollow = Make("FrontFollow"), backFollow = Make("BackFollow");
		foreach (GameObject side in new[] { front, back })
		{
			CrocodileHunt_EnemyRunAwayScript runAway = side.AddComponent<CrocodileHunt_EnemyRunAwayScript>();
			runAway.playerFront = front;
			runAway.playerBack = back;
			runAway.frontFollow = frontFollow;
			runAway.backFollow = backFollow;
		}
		return game;
	}

	public static CrocodileHunt_LevelHandler Handler(int level)
	{
		return game.levels[level - 1].GetComponent<CrocodileHunt_LevelHandler>();
	}

	/// <summary>
	/// A person (group "People") or an animal (any other group) to eat, two levels under its group
	/// in the given level and listed as its target.
	/// </summary>
	public static CrocodileHunt_Alert Catchable<TAnimation>(int level, string group, string tag) where TAnimation : MonoBehaviour, new()
	{
		GameObject target = Tagged(tag, Make("Walkers", Make(group, game.levels[level - 1])));
		target.AddComponent<Animator>();
		target.AddComponent<MapMarker>();
		target.AddComponent<SWS.splineMove>();
		target.AddComponent<TAnimation>();
		Make("Body", target).AddComponent<SkinnedMeshRenderer>();
		target.transform.position = new Vector3(0, 0, 20);
		CrocodileHunt_Alert alert = target.AddComponent<CrocodileHunt_Alert>();
		alert.gamePlayScript = game.gameObject;
		alert.mainControls = mainControls;
		alert.crocodile = crocodile;
		alert.eatPosition = crocodile.transform.Find("MouthPoint").gameObject;
		Handler(level).targetsToKill = Handler(level).targetsToKill.Append(target).ToArray();
		return alert;
	}

	/// <summary>
	/// A wolf, bear or shark to fight in the given level, 4 units from the beach spawn point.
	/// </summary>
	public static CrocodileHunt_FightControlScript Enemy(int level, string tag)
	{
		GameObject enemy = Tagged(tag, game.levels[level - 1]);
		enemy.transform.position = new Vector3(0, 0, 4);
		enemy.AddComponent<Animator>();
		enemy.AddComponent<MapMarker>();
		CrocodileHunt_FightControlScript fight = enemy.AddComponent<CrocodileHunt_FightControlScript>();
		fight.enemyAnimatorScript = enemy.AddComponent<CrocodileHunt_FarmAnimalsAnimation>();
		fight.gamePlayScript = game.gameObject;
		fight.crocodile = crocodile;
		fight.enemyFollowPoint = new[] { Make("FollowPoint", game.levels[level - 1]) };
		fight.wolfIcon = Make("WolfIcon", null, false);
		fight.bearIcon = Make("BearIcon", null, false);
		fight.sharkIcon = Make("SharkIcon", null, false);
		fight.crocodileHealthBar = Make("CrocodileHealth").AddComponent<Image>();
		fight.enemyHealthBar = Make(tag + "Health").AddComponent<Image>();
		Handler(level).levelType = CrocodileHunt_LevelHandler.LevelTypeEnum.Fight;
		Handler(level).enemiesToFight = Handler(level).enemiesToFight.Append(enemy).ToArray();
		return fight;
	}
}
