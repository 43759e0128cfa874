/*
 * These tests check what happens when the crocodile touches a man, a goat or a quad bike in a
 * level 1 scene. Each test registers its targets, calls Play, touches the crocodile with a target
 * and asserts the immediate result. It then runs engine frames in short steps and checks the timed
 * results: sounds, animator states, the crocodile's tag, the joysticks, the kill count text and
 * finally the target's removal from the hierarchy.
 */
using UnityEngine;
using Xunit;
using static Scenes;

public class CatchTests
{
	/// <summary>
	/// xUnit creates a new instance for every Fact, so each test starts from this freshly built
	/// scene.
	/// </summary>
	public CatchTests()
	{
		New();
		GamePlay(1, 1);
	}

	[Fact]
	public void ACaughtManScreamsShowsInTheMouthAndIsSwallowed()
	{
		CrocodileHunt_Alert man = Catchable<CrocodileHunt_PeoplesAnimation>(1, "People", "Man");
		Catchable<CrocodileHunt_FarmAnimalsAnimation>(1, "Animals", "Goat");
		Play();
		Assert.True(man.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Walk_Humanoid"));
		Assert.True(man.GetComponent<SWS.splineMove>().isMoving);
		GameObject mouth = crocodile.transform.Find("MouthPoint").gameObject;

		// The results are checked from the touch onward. killCount is 1 at once; the scream plays
		// by 0.5 s; the swallow comes by 4.5 s, while the text still reads 2; the tag is Player
		// again by 5 s; and by 5.5 s the man is hidden, the text reads 1 and the man is gone from
		// People.
		Touch(crocodile, man.gameObject);
		Assert.False(man.GetComponent<SWS.splineMove>().isMoving);
		Assert.Equal(new[] { false, false }, Joysticks);
		Assert.Equal(mouth.transform.position, man.transform.position);
		Assert.Equal(new[] { "isAttack" }, On(CrocodileAnimator));
		Assert.Equal(1, game.killCount);
		Assert.Equal("Untagged", crocodile.tag);
		EngineLoop.Run(0.5f);
		Assert.Equal("manScream", Effect);
		Assert.True(mouth.transform.Find("Man").gameObject.activeSelf);
		EngineLoop.Run(4f);
		Assert.Equal(new[] { "isSwallow" }, On(CrocodileAnimator));
		Assert.Equal("eatSound", Effect);
		Assert.Equal("2", game.killCountTextUI.text);
		EngineLoop.Run(0.5f);
		Assert.Equal("Player", crocodile.tag);
		EngineLoop.Run(0.5f);
		Assert.False(mouth.transform.Find("Man").gameObject.activeSelf);
		Assert.Equal(new[] { true, true }, Joysticks);
		Assert.Equal(new[] { "isIdle" }, On(CrocodileAnimator));
		Assert.Equal("1", game.killCountTextUI.text);
		Assert.Null(game.levels[0].transform.Find("People").GetChild(0).Find("Man"));
	}

	[Fact]
	public void ACaughtGoatBleatsAndIsSwallowed()
	{
		CrocodileHunt_Alert goat = Catchable<CrocodileHunt_FarmAnimalsAnimation>(1, "Animals", "Goat");
		// With idleOnStart the goat starts in Eat and stands still. Moving the crocodile to (0, 0,
		// 16) and running 0.3 s sets it running at speed 4.
		goat.idleOnStart = true;
		Catchable<CrocodileHunt_PeoplesAnimation>(1, "People", "Man");
		Play();
		Assert.True(goat.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Eat"));
		Assert.False(goat.GetComponent<SWS.splineMove>().isMoving);
		crocodile.transform.position = new Vector3(0, 0, 16);
		EngineLoop.Run(0.3f);
		Assert.True(goat.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Run"));
		Assert.True(goat.GetComponent<SWS.splineMove>().isMoving);
		Assert.Equal(4, goat.GetComponent<SWS.splineMove>().speed);

		Touch(crocodile, goat.gameObject);
		Assert.True(goat.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Die"));
		Assert.Equal(new[] { "isBite" }, On(CrocodileAnimator));
		Assert.Equal(1, game.killCount);
		// Counted from the touch, the bleat plays by 1 s, the swallow by 3 s, and by 4 s the tag,
		// the joysticks and the count text are back.
		EngineLoop.Run(1f);
		Assert.Equal("goatSound", Effect);
		EngineLoop.Run(2f);
		Assert.Equal(new[] { "isSwallow" }, On(CrocodileAnimator));
		EngineLoop.Run(1f);
		Assert.Equal("Player", crocodile.tag);
		Assert.Equal(new[] { true, true }, Joysticks);
		Assert.Equal("1", game.killCountTextUI.text);
		Assert.Null(game.levels[0].transform.Find("Animals").GetChild(0).Find("Goat"));
	}

	[Fact]
	public void OnlyAnEatableTargetLowersTheCountAndOnlyOnce()
	{
		CrocodileHunt_Alert man = Catchable<CrocodileHunt_PeoplesAnimation>(1, "People", "Man");
		CrocodileHunt_Alert woman = Catchable<CrocodileHunt_PeoplesAnimation>(1, "People", "Woman");
		Play();
		woman.isEatable = false;
		Touch(crocodile, man.gameObject);
		// The tag is set back to Player so that the second touch reaches the same man. A count
		// that stays at 1 shows the repeat is not counted.
		crocodile.tag = "Player";
		Touch(crocodile, man.gameObject);
		Assert.Equal(1, game.killCount);
		crocodile.tag = "Player";
		Touch(crocodile, woman.gameObject);
		Assert.Equal(1, game.killCount);
	}

	[Fact]
	public void ATouchedQuadBikeExplodesAndGoesWithItsParent()
	{
		CrocodileHunt_LevelHandler level = Handler(1);
		level.levelType = CrocodileHunt_LevelHandler.LevelTypeEnum.Explosion;
		// The collider sits on Body, one level below QuadBike, and the last assert checks that the
		// whole QuadBike is gone.
		GameObject quadBike = Make("QuadBike", game.levels[0]);
		GameObject body = Make("Body", quadBike);
		body.AddComponent<Collider>();
		body.AddComponent<MeshRenderer>();
		body.AddComponent<MapMarker>();
		body.AddComponent<SWS.splineMove>();
		CrocodileHunt_Explode vehicle = body.AddComponent<CrocodileHunt_Explode>();
		vehicle.isQuadBike = true;
		vehicle.driver = Make("Driver", quadBike);
		vehicle.wheels = Make("Wheels", quadBike);
		vehicle.explodedBike = Make("Wreck", null, false);
		vehicle.explosionParticles = Make("Explosion", null, false);
		vehicle.mainControls = mainControls;
		vehicle.gamePlayScript = game.gameObject;
		level.targetsToExplode = new[] { body };
		Play();
		Assert.Equal("1", game.killCountTextUI.text);

		Touch(crocodile, body);
		Assert.False(body.GetComponent<SWS.splineMove>().isMoving);
		Assert.False(body.GetComponent<MeshRenderer>().enabled);
		Assert.False(vehicle.wheels.activeSelf);
		Assert.True(vehicle.explodedBike.activeSelf);
		Assert.True(vehicle.explosionParticles.activeSelf);
		Assert.Equal("explosionSound", Effect);
		Assert.False(vehicle.driver.activeSelf);
		Assert.Equal(new[] { false, false }, Joysticks);
		Assert.Equal(new[] { "isBite" }, On(CrocodileAnimator));
		// The count text changes between 2.9 s and 3.1 s after the touch, when the joysticks and
		// the idle state return.
		EngineLoop.Run(2.9f);
		Assert.Equal(1, game.killCount);
		EngineLoop.Run(0.2f);
		Assert.Equal("0", game.killCountTextUI.text);
		Assert.Equal(new[] { true, true }, Joysticks);
		Assert.Equal(new[] { "isIdle" }, On(CrocodileAnimator));
		Assert.Null(game.levels[0].transform.Find("QuadBike"));
	}
}
