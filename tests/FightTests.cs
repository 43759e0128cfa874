/*
 * Drives fights against a wolf, a bear and a shark in a level marked as a Fight level. It covers
 * chasing, trading hits, the death of either side, and the front collider that sends a shark
 * behind the crocodile. Scenes.Enemy places each enemy in level 1, 4 units from the beach spawn
 * point. Time is advanced with EngineLoop.Run and contact is made with Touch.
 */
using UnityEngine;
using Xunit;
using static Scenes;

public class FightTests
{
	/// <summary>
	/// Every test here needs the one-level gameplay scene with level 1 selected, so it is built
	/// right after New.
	/// </summary>
	public FightTests()
	{
		New();
		GamePlay(1, 1);
	}

	[Fact]
	public void AWolfChasesAndTradesHitsInsideAndOutsideTheCounterWindow()
	{
		CrocodileHunt_FightControlScript wolf = Enemy(1, "Wolf");
		wolf.enemyDamage = 0.3f;
		// The wolf's two bars become the level's health bars, with the crocodile's bar hidden, so
		// Play can be seen turning them on.
		Handler(1).healthBars = new[] { wolf.crocodileHealthBar.gameObject, wolf.enemyHealthBar.gameObject };
		wolf.crocodileHealthBar.gameObject.SetActive(false);
		CrocodileHunt_ControlsAPI controls = Make("Controls").AddComponent<CrocodileHunt_ControlsAPI>();
		controls.enemies = new[] { wolf.gameObject };
		Play();
		Assert.True(wolf.wolfIcon.activeSelf);
		Assert.True(wolf.crocodileHealthBar.gameObject.activeSelf);
		// One enemy to fight makes the starting kill count 1.
		Assert.Equal("1", game.killCountTextUI.text);
		EngineLoop.Run(0.5f);
		// Half a second after the first frame, the wolf has closed from 4 units away to under 3.9.
		Assert.True(Vector3.Distance(wolf.transform.position, crocodile.transform.position) < 3.9f);

		// The attack is registered 0.9 s before the touch, so it lands and the wolf's bar drops
		// from 1 by enemyDamage 0.3 to 0.7.
		controls.RegisterAttackEvent();
		EngineLoop.Run(0.9f);
		Touch(crocodile, wolf.gameObject);
		Assert.Equal(0.7f, wolf.enemyHealthBar.fillAmount, 3);
		Assert.Equal("wolfScream", Effect);
		EngineLoop.Run(0.2f);
		// This touch comes after the 0.9 s and 0.2 s waits, outside the attack's window, so the
		// wolf hits back and the crocodile's bar falls to 0.8.
		Touch(crocodile, wolf.gameObject);
		Assert.Equal(0.8f, wolf.crocodileHealthBar.fillAmount, 3);
		Assert.Equal("wolfAttack", Effect);

		// With the wolf's bar emptied, one attack and touch kill it; the second touch on the dead
		// wolf must not count a second kill.
		wolf.enemyHealthBar.fillAmount = 0;
		controls.RegisterAttackEvent();
		Touch(crocodile, wolf.gameObject);
		Assert.True(wolf.isDied);
		Touch(crocodile, wolf.gameObject);
		// The kill is counted only after a delay: at 2.9 s the count is still 1, and by 3.1 s the
		// text reads 0 and the level-complete panel shows.
		EngineLoop.Run(2.9f);
		Assert.Equal(1, game.killCount);
		EngineLoop.Run(0.2f);
		Assert.Equal("0", game.killCountTextUI.text);
		Assert.True(game.levelCompletePanel.activeSelf);
	}

	[Fact]
	public void AnEnemyTouchOnAnEmptyBarKillsTheCrocodileAndFailsTheLevel()
	{
		CrocodileHunt_FightControlScript bear = Enemy(1, "Bear");
		// With the crocodile's bar already empty, the bear's first touch kills it, and the fail
		// panel follows after the same 3 s delay.
		bear.crocodileHealthBar.fillAmount = 0;
		Play();
		Assert.True(bear.bearIcon.activeSelf);
		Touch(crocodile, bear.gameObject);
		Assert.Equal(new[] { "isDie" }, On(CrocodileAnimator));
		EngineLoop.Run(2.9f);
		Assert.False(game.levelFailPanel.activeSelf);
		EngineLoop.Run(0.2f);
		Assert.True(game.levelFailPanel.activeSelf);
	}

	[Fact]
	public void ASharkChasesOnlyInWaterAndAWolfOnlyOnLand()
	{
		CrocodileHunt_FightControlScript shark = Enemy(1, "Shark"), wolf = Enemy(1, "Wolf");
		Play();
		// On land the wolf moves and the shark stays put; once the crocodile is in water, the two
		// swap.
		Vector3 sharkStart = shark.transform.position, wolfStart = wolf.transform.position;
		EngineLoop.Run(0.5f);
		Assert.Equal(sharkStart, shark.transform.position);
		Assert.NotEqual(wolfStart, wolf.transform.position);

		// Only the crocodile is sent the trigger, because the water object here has a collider but
		// no trigger script.
		crocodile.SendMessage("OnTriggerEnter", Tagged("Water").GetComponent<Collider>());
		wolfStart = wolf.transform.position;
		EngineLoop.Run(0.5f);
		Assert.NotEqual(sharkStart, shark.transform.position);
		Assert.Equal(wolfStart, wolf.transform.position);
	}

	[Fact]
	public void ASharkAtTheFrontIsSentToTheBackFollowPoint()
	{
		CrocodileHunt_FightControlScript shark = Enemy(1, "Shark");
		Play();
		Assert.True(shark.sharkIcon.activeSelf);
		GameObject front = crocodile.transform.Find("EnemyFollowFrontCollider").gameObject;
		CrocodileHunt_EnemyRunAwayScript runAway = front.GetComponent<CrocodileHunt_EnemyRunAwayScript>();
		// A shark touching the front collider is given the back follow point as its target, and
		// the back collider stays hidden for 3 s.
		Touch(front, shark.gameObject);
		Assert.Same(runAway.backFollow, shark.enemyFollowPoint[0]);
		Assert.False(runAway.playerBack.activeSelf);
		EngineLoop.Run(3f);
		Assert.True(runAway.playerBack.activeSelf);
	}
}
