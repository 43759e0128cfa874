/*
 * Drives one enemy tagged Shark, Wolf or Bear. A shark acts only while the crocodile is in water,
 * and the others only while it is on land. Inside mxDistance the enemy chases the crocodile. On
 * contact, a crocodile bite within the last second (CrocodileCounter) costs the enemy health;
 * otherwise the crocodile loses 0.2. The enemy then stands, retreats toward a random follow point
 * and later resumes its distance check. An empty bar leads to a kill-count update or to the
 * level-fail screen.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CrocodileHunt_FightControlScript : MonoBehaviour {
	public GameObject gamePlayScript;

	/// <summary>
	/// Set by either death coroutine; it stops FixedUpdate movement and further contact handling.
	/// </summary>
	public bool isDied;
	public bool isEatable;
	public Image crocodileHealthBar;
	public Image enemyHealthBar;
	/// <summary>
	/// Taken from enemyHealthBar.fillAmount on each countered hit. With 0.25, a full bar empties
	/// after four hits, and the fifth hit, finding it at 0, starts EnemyDeath.
	/// </summary>
	public float enemyDamage;

	CrocodileHunt_AnimationControlScript crocodileAnimatorScript;
	public CrocodileHunt_FarmAnimalsAnimation enemyAnimatorScript;
	public GameObject crocodile;
	/// <summary>
	/// True for one real-time second after CrocodileCounter, turning a contact into damage dealt to
	/// the enemy.
	/// </summary>
	public bool crocodileCounterFlag;

	public GameObject[] enemyFollowPoint;
	public float moveSpeed;

	public float minDistance = 3.0f;
	public float mxDistance = 5.0f;
	public float deathDistance = 1.0f;

	public float Distance;
	public GameObject wolfIcon;
    public GameObject bearIcon;
    public GameObject sharkIcon;

    string targetTag;

	bool isFollowing;
	bool isGoingAway;

	bool checkDistance;

	Vector3 lookAtTarget;
	int index;


	// Use this for initialization
	void Start()
	{

		isDied = false;

		crocodileAnimatorScript = FindObjectOfType<CrocodileHunt_AnimationControlScript>();

		checkDistance = true;

		if(tag.Equals("Shark"))
          {
			GetComponent<CrocodileHunt_FarmAnimalsAnimation>().Walking_sws();
			sharkIcon.SetActive(true);
		}

		else if(tag.Equals("Wolf"))
          {
			wolfIcon.SetActive(true);
			
		}

		else if(tag.Equals("Bear"))
          {
			bearIcon.SetActive(true);
		}

		// Registers this enemy with the crocodile's front and back colliders by child name.
		// Transform.Find returns null if a name is missing, and the call then throws.
		crocodile.transform.Find("EnemyFollowFrontCollider").GetComponent<CrocodileHunt_EnemyRunAwayScript>().fightControlScript = gameObject;
		crocodile.transform.Find("EnemyFollowBackCollider").GetComponent<CrocodileHunt_EnemyRunAwayScript>().fightControlScript = gameObject;
	}


	private void FixedUpdate()
	{
		if (isDied == false)
		{
            // Exactly one branch can match for a given tag; in any other case the enemy simply
            // stops moving.
            if (gameObject.tag.Equals("Shark") && crocodile.GetComponent<CrocodileHunt_KeepUp>().inWater == true)
            {
				ExecuteUpdateCode();
			}
            else if(crocodile.GetComponent<CrocodileHunt_KeepUp>().inWater == false && gameObject.tag.Equals("Shark") == false)
            {
				ExecuteUpdateCode();
			}
			
		}
	}

	private void OnTriggerEnter(Collider other)
	{
		targetTag = tag;
		if (other.tag.Equals("Player") && isDied == false)
		{
			
			// Contact turns off the chase and the distance check, so the enemy stands until
			// WaitAfterAttack starts the retreat.
			isFollowing = false;
            checkDistance = false;
			enemyAnimatorScript.Attack();
			setfollowTarget();
			if (crocodileCounterFlag == true)
			{
				Debug.Log(enemyHealthBar.fillAmount);
				// A bar above 0, a full one too, takes the damage; an empty one means death.
				if(enemyHealthBar.fillAmount > 0.0f)
                  {
					enemyHealthBar.fillAmount -= enemyDamage;
					if (gameObject.tag.Equals("Shark"))
					{
						CrocodileHunt_SoundManager.PlaySound(CrocodileHunt_SoundManager.NameOfSounds.SharkScream);

					}
					else if (gameObject.tag.Equals("Wolf"))
					{
						CrocodileHunt_SoundManager.PlaySound(CrocodileHunt_SoundManager.NameOfSounds.WolfScream);

					}
					else if (gameObject.tag.Equals("Bear"))
					{
						CrocodileHunt_SoundManager.PlaySound(CrocodileHunt_SoundManager.NameOfSounds.BearScream);

					}
				}
               else
                  {
					StartCoroutine(EnemyDeath());
                  }

				
			}
			else
			{
                // Image.fillAmount is clamped to 0..1, so the bar steps 1, 0.8, 0.6 and so on down
                // to about 0. Only a later hit that finds it at 0 starts CrocodileDeath.
                if (crocodileHealthBar.fillAmount > 0.0f)
                  {
					crocodileHealthBar.fillAmount -= 0.2f;
					if (gameObject.tag.Equals("Shark"))
					{
						CrocodileHunt_SoundManager.PlaySound(CrocodileHunt_SoundManager.NameOfSounds.SharkAttack);

					}
					else if (gameObject.tag.Equals("Wolf"))
					{
						CrocodileHunt_SoundManager.PlaySound(CrocodileHunt_SoundManager.NameOfSounds.WolfAttack);

					}
					else if (gameObject.tag.Equals("Bear"))
					{
						CrocodileHunt_SoundManager.PlaySound(CrocodileHunt_SoundManager.NameOfSounds.BearAttack);

					}
				}
				else
                  {
					StartCoroutine(CrocodileDeath());
				}
						

			}
			                
			// Runs after every contact, including a fatal one.
			StartCoroutine(WaitAfterAttack());
		}
	}

	private void OnTriggerExit(Collider other)
	{
		Debug.Log("Trigger Exit.");
        if (gameObject.tag.Equals("Shark"))
          {
			enemyAnimatorScript.Walking_sws();
          }
        else
          {
			enemyAnimatorScript.Running_sws();
		}
	}

    public void CrocodileCounter()
	{
		StartCoroutine(BitingTime());
	}

	/// <summary>
	/// Gated on the object being active, so an inactive enemy never opens the bite window.
	/// </summary>
	IEnumerator BitingTime()
	{
		if(gameObject.active == true)
          {
			crocodileCounterFlag = true;
			yield return new WaitForSecondsRealtime(1);
			crocodileCounterFlag = false;
		}
		
	}

	/// <summary>
	/// For the first 2 s neither flag is set and the enemy stands. Then it retreats for 2 s, and
	/// after that the chase resumes if the crocodile is within mxDistance.
	/// </summary>
	IEnumerator WaitAfterAttack()
	{
		yield return new WaitForSecondsRealtime(2);
		isGoingAway = true;
		yield return new WaitForSecondsRealtime(2);
		checkDistance = true;

	}

	void setfollowTarget()
	{
		// The int form of Random.Range excludes the upper bound, so any follow point may be chosen;
		// with a single point the result is always 0.
		index = UnityEngine.Random.Range(0, enemyFollowPoint.Length);
	}

	void ExecuteUpdateCode()
    {
		

		Distance = Vector3.Distance(transform.position, crocodile.transform.position);

		if (checkDistance == true)
		{
			if (Distance < mxDistance)
			{
				isFollowing = true;
				isGoingAway = false;
			}
		}

		else if (checkDistance == false)
		{
			// While the distance check is off, the retreat target is the chosen follow point.
			lookAtTarget = enemyFollowPoint[index].transform.position;
		}

		if (isFollowing == true)
		{
			lookAtTarget = crocodile.transform.position;
			gameObject.transform.LookAt(crocodile.transform);
			Debug.Log(" Dog Close to target");

			if (tag.Equals("Shark"))
			{
				// Lerp with t = deltaTime (the fixed step inside FixedUpdate) covers that fraction
				// of the remaining gap each step. At 0.02, each step covers 2 % of it, so the
				// approach slows near the target.
				gameObject.transform.position = Vector3.Lerp(gameObject.transform.position, lookAtTarget, 1 * Time.deltaTime);
				enemyAnimatorScript.Running_sws();
			}

            else
			{
				
				gameObject.transform.position = Vector3.Lerp(gameObject.transform.position, lookAtTarget, 1 * Time.deltaTime);
				enemyAnimatorScript.Running_sws();

			}
		}

		else if (isGoingAway == true)
		{
			enemyAnimatorScript.Running_sws();
			gameObject.transform.LookAt(enemyFollowPoint[index].transform);
			// Moves toward lookAtTarget. That is the follow point set while checkDistance was
			// false; once the check returns, the last value is kept.
			gameObject.transform.position = Vector3.Lerp(gameObject.transform.position, lookAtTarget, 1 * Time.deltaTime);

		}
	}

	/// <summary>
	/// isDied is set at once and stops movement. killCount drops here without the isEatable check
	/// the prey scripts use.
	/// </summary>
	IEnumerator EnemyDeath()
	{
		enemyAnimatorScript.GotAttacked();
		isDied = true;

		yield return new WaitForSecondsRealtime(3);
		gamePlayScript.GetComponent<CrocodileHunt_GamePlay>().killCount -= 1;
		gamePlayScript.GetComponent<CrocodileHunt_GamePlay>().UpdateKillCount();
	}

	IEnumerator CrocodileDeath()
	{
		crocodileAnimatorScript.Die();
		isDied = true;

		yield return new WaitForSecondsRealtime(3);

		// Shown after three real-time seconds, so the death animation plays first.
		gamePlayScript.GetComponent<CrocodileHunt_GamePlay>().ShowlevelFail();
	}

}
