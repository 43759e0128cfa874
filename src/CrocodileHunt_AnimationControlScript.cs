/*
 * Wraps the crocodile's Animator. Each state method sets one of eight bool parameters true and the
 * rest false, so the controller sees a single active state; Walk and Run raise the swim flag
 * instead when doSwim is set. Prey and vehicle scripts find this component with FindObjectOfType
 * and call Attack, Bite, Swallow and Idle; the fight script calls Die. Attack, Bite and Swallow
 * also play a sound. Further methods swap the walk and run joysticks and set the playback speed
 * and a direction parameter.
 */
using UnityEngine;


public class CrocodileHunt_AnimationControlScript : MonoBehaviour {

	public Animator crocodileAnimator;
	public GameObject joyStickWalk;
	public GameObject joyStickRun;
	public bool toggleRun = false;
	/// <summary>
	/// When set, Walk and Run raise isSwim instead of isWalk or isRun.
	/// </summary>
	public bool doSwim = false;

	public GameObject crocodileBody;

	public float MaxTiltAngle;
	public float tiltSpeed;
	public Vector3 curRot;

	public float maxX;
	public float maxZ;
	public float minX;
	public float minZ;






	// Use this for initialization
	void Start()
	{
		toggleRun = false;
		doSwim = false;
		// Idle clears every other flag, so the Animator starts from one known state.
		Idle();
	}

	// Update is called once per frame
	void Update()
	{

		// The dot product of the body's up axis with world down turns positive once the body tilts
		// past 90 degrees; fully upside down gives 1. The result is only logged.
		if (Vector3.Dot(transform.up, Vector3.down) > 0)
		{
			
			Debug.Log("Upside down");
		}

	}

	/// <summary>
	/// The eating and vehicle scripts call this to release the crocodile after their sequence.
	/// </summary>
	public void Idle()
	{
		crocodileAnimator.SetBool("isIdle", true);
		crocodileAnimator.SetBool("isWalk", false);
		crocodileAnimator.SetBool("isRun", false);
		crocodileAnimator.SetBool("isAttack", false);
		crocodileAnimator.SetBool("isDie", false);
		crocodileAnimator.SetBool("isSwim", false);
		crocodileAnimator.SetBool("isSwallow", false);
		crocodileAnimator.SetBool("isBite", false);

	}

	/// <summary>
	/// Both the movement flag and isSwim are written on every call, so a change to doSwim shows on
	/// the next Walk or Run.
	/// </summary>
	public void Walk()
	{
		if (doSwim == false)
		{
			crocodileAnimator.SetBool("isWalk", true);
			crocodileAnimator.SetBool("isSwim", false);
		}

		else
		{
			crocodileAnimator.SetBool("isWalk", false);
			crocodileAnimator.SetBool("isSwim", true);
		}
		crocodileAnimator.SetBool("isIdle", false);
		crocodileAnimator.SetBool("isRun", false);
		crocodileAnimator.SetBool("isAttack", false);
		crocodileAnimator.SetBool("isDie", false);
		crocodileAnimator.SetBool("isSwallow", false);
		crocodileAnimator.SetBool("isBite", false);



	}

	public void Run()
	{
		if (doSwim == false)
		{
			crocodileAnimator.SetBool("isRun", true);
			crocodileAnimator.SetBool("isSwim", false);
		}

		else
		{
			crocodileAnimator.SetBool("isRun", false);
			crocodileAnimator.SetBool("isSwim", true);
		}

		crocodileAnimator.SetBool("isIdle", false);
		crocodileAnimator.SetBool("isWalk", false);
		crocodileAnimator.SetBool("isAttack", false);
		crocodileAnimator.SetBool("isDie", false);
		crocodileAnimator.SetBool("isSwallow", false);
		crocodileAnimator.SetBool("isBite", false);


	}

	public void Attack()
	{
		crocodileAnimator.SetBool("isIdle", false);
		crocodileAnimator.SetBool("isWalk", false);
		crocodileAnimator.SetBool("isRun", false);
		crocodileAnimator.SetBool("isAttack", true);
		crocodileAnimator.SetBool("isDie", false);
		crocodileAnimator.SetBool("isSwim", false);
		crocodileAnimator.SetBool("isSwallow", false);
		crocodileAnimator.SetBool("isBite", false);

		// Attack and Bite play the same sound; the prey script uses Attack for people and Bite for
		// animals.
		CrocodileHunt_SoundManager.PlaySound(CrocodileHunt_SoundManager.NameOfSounds.CrocodileAttack);

	}

	public void Die()
	{
		crocodileAnimator.SetBool("isIdle", false);
		crocodileAnimator.SetBool("isWalk", false);
		crocodileAnimator.SetBool("isRun", false);
		crocodileAnimator.SetBool("isAttack", false);
		crocodileAnimator.SetBool("isDie", true);
		crocodileAnimator.SetBool("isSwim", false);
		crocodileAnimator.SetBool("isSwallow", false);
		crocodileAnimator.SetBool("isBite", false);

	}

	public void Swim()
	{
		crocodileAnimator.SetBool("isIdle", false);
		crocodileAnimator.SetBool("isWalk", false);
		crocodileAnimator.SetBool("isRun", false);
		crocodileAnimator.SetBool("isAttack", false);
		crocodileAnimator.SetBool("isDie", false);
		crocodileAnimator.SetBool("isSwim", true);
		crocodileAnimator.SetBool("isSwallow", false);
		crocodileAnimator.SetBool("isBite", false);



	}

	public void Swallow()
	{
		crocodileAnimator.SetBool("isIdle", false);
		crocodileAnimator.SetBool("isWalk", false);
		crocodileAnimator.SetBool("isRun", false);
		crocodileAnimator.SetBool("isAttack", false);
		crocodileAnimator.SetBool("isDie", false);
		crocodileAnimator.SetBool("isSwim", false);
		crocodileAnimator.SetBool("isSwallow", true);
		crocodileAnimator.SetBool("isBite", false);

		CrocodileHunt_SoundManager.PlaySound(CrocodileHunt_SoundManager.NameOfSounds.EatSound);

	}

	public void Bite()
	{
		crocodileAnimator.SetBool("isIdle", false);
		crocodileAnimator.SetBool("isWalk", false);
		crocodileAnimator.SetBool("isRun", false);
		crocodileAnimator.SetBool("isAttack", false);
		crocodileAnimator.SetBool("isDie", false);
		crocodileAnimator.SetBool("isSwim", false);
		crocodileAnimator.SetBool("isSwallow", false);
		crocodileAnimator.SetBool("isBite", true);

		CrocodileHunt_SoundManager.PlaySound(CrocodileHunt_SoundManager.NameOfSounds.CrocodileAttack);

	}

	/// <summary>
	/// With toggleRun false, this shows the walk joystick and sets toggleRun true; with it true, it
	/// shows the run joystick and sets it back. Each call also plays CrocodileIdle directly, which
	/// starts that state at once regardless of the bool flags.
	/// </summary>
	public void ToggleJoyStick()
	{
		if (toggleRun == false)
		{
			crocodileAnimator.Play("CrocodileIdle");
			joyStickRun.SetActive(false);
			joyStickWalk.SetActive(true);
			toggleRun = true;
		}

		else
		{
			crocodileAnimator.Play("CrocodileIdle");
			joyStickWalk.SetActive(false);
			joyStickRun.SetActive(true);
			toggleRun = false;
		}
	}

	public void ChangeAnimationSpeed(float speed)
	{
		// Animator.speed scales playback: 1 is normal, 0.5 is half speed and 0 freezes the
		// animation.
		crocodileAnimator.speed = speed;
	}

	public void ChangeWalkDirection(float dir)
	{
		// Writes the Direction float as given, with no clamping.
		crocodileAnimator.SetFloat("Direction", dir);
	}

	public void StopAllAnimations()
	{
		// Jumps straight to CrocodileIdle but, unlike Idle, leaves the bool flags as they were.
		crocodileAnimator.Play("CrocodileIdle");
	}
}
