/*
 * Controls one prey target, a person or a farm animal. Whether its grandparent object is named
 * "People" decides which animation component, PeoplesAnimation or FarmAnimalsAnimation, receives
 * the calls. The target walks its spline path or idles until the crocodile is within range, then
 * looks back and flees faster. When the "Player"-tagged crocodile touches it, a chain of timed
 * coroutines runs: it locks the joysticks, moves the target to the eat position, plays bite, sound
 * and swallow, updates the kill count and destroys the target.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class CrocodileHunt_Alert : MonoBehaviour {

	public GameObject gamePlayScript;

	public GameObject mainControls;
	public float minDistance = 3.0f;
	public float mxDistance = 5.0f;
	public float deathDistance = 1.0f;
	public bool idleOnStart = false;

	/// <summary>
	/// isDied makes OnTriggerEnter act once, so a target is eaten only once; haveSeen stops
	/// FixedUpdate after the first sighting, so RunAway starts only once.
	/// </summary>
	public bool isDied = false;
	public bool haveSeen = false;

	public bool isEatable;

	CrocodileHunt_AnimationControlScript crocodileAnimatorScript;
	public GameObject crocodile;
	public GameObject eatPosition;
	/// <summary>
	/// Filled with this object's name on contact and compared with eatPosition's children in
	/// CatchPerson.
	/// </summary>
	public string name;
	public float Distance;
	/// <summary>
	/// Copied from this object's tag on contact; it chooses the scream, the animal sound and how
	/// long DonotEat keeps the crocodile untagged.
	/// </summary>
	string  targetTag;

	// Use this for initialization
	void Start()
	{
		isDied = false;
		haveSeen = false;

		crocodileAnimatorScript = FindObjectOfType<CrocodileHunt_AnimationControlScript>();


		if (idleOnStart == true)
		{
			if (transform.parent.parent.name.Equals("People") )
			{
				GetComponent<CrocodileHunt_PeoplesAnimation>().Idle_sws();
			}
			else
			{
				GetComponent<CrocodileHunt_FarmAnimalsAnimation>().Idle_sws();
			}

			// An idle target also stops its spline mover; RunAway restarts it once the crocodile
			// is seen.
			GetComponent<SWS.splineMove>().Stop();

		}

		else
		{
			if (transform.parent.parent.name.Equals("People") )
			{
				GetComponent<CrocodileHunt_PeoplesAnimation>().Walking_sws();
			}
			else
			{
				GetComponent<CrocodileHunt_FarmAnimalsAnimation>().Walking_sws();
			}

		}


	}


	private void FixedUpdate()
	{
		if (haveSeen == false)
		{

			// Computed each physics step only until the first sighting. A target starting 2.5
			// units away is inside neither bound and does not react until the gap grows past 3.
			Distance = Vector3.Distance(transform.position, crocodile.transform.position);

			// The target notices the crocodile between minDistance and mxDistance (3 and 5 by
			// default).
			if (Distance > minDistance && Distance < mxDistance)
			{
				haveSeen = true;

				if (transform.parent.parent.name.Equals("People") )
				{
					GetComponent<CrocodileHunt_PeoplesAnimation>().LockBack_sws();
				}
				else
				{
					GetComponent<CrocodileHunt_FarmAnimalsAnimation>().LockBack_sws();
				}



				Debug.Log(" Dog Close to target");

				// The look-back animation starts at once, and RunAway switches to running 0.2 s
				// later.
				StartCoroutine(RunAway());


			}

		}
	}

	void OnTriggerEnter(Collider other)
	{
		targetTag = tag;
		if (other.tag.Equals("Player") && isDied == false)
		{
			name = gameObject.name;
			KillPerson();
			// DonotEat untags the crocodile, so the "Player" tag checks in this and the other
			// target scripts fail while the eating sequence runs.
			StartCoroutine(DonotEat());
		}

	}

	IEnumerator RunAway()
	{
		yield return new WaitForSeconds(0.2f);



		if (transform.parent.parent.name.Equals("People") )
		{
			GetComponent<CrocodileHunt_PeoplesAnimation>().Running_sws();
		}
		else
		{
			GetComponent<CrocodileHunt_FarmAnimalsAnimation>().Running_sws();
		}

		if (idleOnStart == true)
		{
			GetComponent<SWS.splineMove>().StartMove();
		}

		GetComponent<SWS.splineMove>().ChangeSpeed(4);

	}

	IEnumerator waitforc()
	{
		yield return new WaitForSeconds(1f);

	}

	void KillPerson()
	{
		// Set first so that repeated trigger contacts during the sequence are ignored.
		isDied = true;

		if ( transform.parent.parent.name.Equals("People") )
		{
			GetComponent<CrocodileHunt_PeoplesAnimation>().Idle_sws();
		}
		else
		{
			GetComponent<CrocodileHunt_FarmAnimalsAnimation>().GotAttacked();
		}

		GetComponent<SWS.splineMove>().Stop();
		// Both joysticks stay off until FinishEating turns them back on at the end.
		mainControls.transform.GetChild(0).GetComponent<ETCJoystick>().activated = false;
		mainControls.transform.GetChild(1).GetComponent<ETCJoystick>().activated = false;
		transform.position = eatPosition.transform.position;
		if (transform.parent.parent.name.Equals("People"))
		{
			crocodileAnimatorScript.Attack();
		}
		else
		{
			crocodileAnimatorScript.Bite();
		}

		if (isEatable)
		{
			// killCount drops here, but UpdateKillCount is only called at the end of FinishEating.
			gamePlayScript.GetComponent<CrocodileHunt_GamePlay>().killCount -= 1;
		}

		// People go through CatchPerson first (0.5 s) and get an extra 1 s before swallowing.
		// Contact to Destroy takes about 5.5 s for people, against 4 s (1 + 2 + 1) for animals.
		if (transform.parent.parent.name.Equals("People"))
		{
			StartCoroutine(CatchPerson());
		}
		else
		{
			StartCoroutine(FinishEating());
		}


	}

	IEnumerator CatchPerson()
	{
		// Real-time waits keep running even when Time.timeScale is 0.
		yield return new WaitForSecondsRealtime(0.5f);
		gameObject.transform.GetComponentInChildren<SkinnedMeshRenderer>().enabled = false;

		if(targetTag.Equals("Man") )
          {
			CrocodileHunt_SoundManager.PlaySound(CrocodileHunt_SoundManager.NameOfSounds.ManScream);
			
          }
		else
          {
			CrocodileHunt_SoundManager.PlaySound(CrocodileHunt_SoundManager.NameOfSounds.WomanScream);
          }

		// Shows the eatPosition child whose name matches this target's stored name. eatPosition
		// needs at least four children, or GetChild throws.
		for (int i = 0; i < 4; i++)
		{
			if (name == eatPosition.transform.GetChild(i).name)
			{
				eatPosition.transform.GetChild(i).gameObject.SetActive(true);

			}
		}
		StartCoroutine(FinishEating());
	}

	IEnumerator FinishEating()
	{
		yield return new WaitForSecondsRealtime(1);
		// Only the animal tags have a sound at this step; Man and Woman match none of them and
		// stay silent.
		if (targetTag.Equals("Goat"))
		{
			CrocodileHunt_SoundManager.PlaySound(CrocodileHunt_SoundManager.NameOfSounds.GoatSound);
			
		}
		else if(targetTag.Equals("Chicken"))
          {
			CrocodileHunt_SoundManager.PlaySound(CrocodileHunt_SoundManager.NameOfSounds.ChickenSound);
		}
		else if(targetTag.Equals("Cow"))
          {
			CrocodileHunt_SoundManager.PlaySound(CrocodileHunt_SoundManager.NameOfSounds.CowSound);
		}
		else if(targetTag.Equals("Deer"))
          {
			CrocodileHunt_SoundManager.PlaySound(CrocodileHunt_SoundManager.NameOfSounds.DeerSound);
		}
		else if(targetTag.Equals("Ibex"))
          {
			CrocodileHunt_SoundManager.PlaySound(CrocodileHunt_SoundManager.NameOfSounds.IbexSound);
		}
		else if(targetTag.Equals("Boar"))
          {
			CrocodileHunt_SoundManager.PlaySound(CrocodileHunt_SoundManager.NameOfSounds.BoarSound);
		}
		yield return new WaitForSecondsRealtime(2);
		if(transform.parent.parent.name.Equals("People"))
          {
			yield return new WaitForSecondsRealtime(1);
			crocodileAnimatorScript.Swallow();
          }
		else
          {
			crocodileAnimatorScript.Swallow();
          }

		yield return new WaitForSecondsRealtime(1);
		for (int i = 0; i < 4; i++)
		{
			eatPosition.transform.GetChild(i).gameObject.SetActive(false);
		}
		mainControls.transform.GetChild(0).GetComponent<ETCJoystick>().activated = true;
		mainControls.transform.GetChild(1).GetComponent<ETCJoystick>().activated = true;
		crocodileAnimatorScript.Idle();
		gamePlayScript.GetComponent<CrocodileHunt_GamePlay>().UpdateKillCount();
		
		// Destroying this object also ends any coroutines still running on it.
		Destroy(gameObject);
	}

	IEnumerator DonotEat()
	{
		crocodile.tag = "Untagged";
		if(targetTag.Equals("Man") || targetTag.Equals("Woman"))
          {
			yield return new WaitForSecondsRealtime(5);
			crocodile.tag = "Player";
		}
        else
          {
			yield return new WaitForSecondsRealtime(4);
			crocodile.tag = "Player";
		}
    }


}
