/*
 * Sits on the crocodile's front and back trigger colliders; the fight script's Start assigns
 * fightControlScript to each of them. When a "Shark"-tagged collider enters one and pause is off,
 * it sets the fight script's first follow point to the opposite side. It also hides that side's
 * player object for three real-time seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class CrocodileHunt_EnemyRunAwayScript : MonoBehaviour {

	public GameObject fightControlScript;
	public GameObject playerFront;
	public GameObject playerBack;

	public GameObject frontFollow;
	public GameObject backFollow;

	public bool pause;

	// Use this for initialization
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{

	}

	void OnTriggerEnter(Collider other)
	{
		Debug.Log(other.tag);
		if (pause == false && other.tag.Equals("Shark"))
		{
			if (tag.Equals("PlayerFront"))
			{
				// Only slot 0 is replaced, so the fight script follows this point only when its
				// random index is 0.
				fightControlScript.GetComponent<CrocodileHunt_FightControlScript>().enemyFollowPoint[0] = backFollow;
				StartCoroutine(WaitforRun(playerBack));
			}
			else if (tag.Equals("PlayerBack"))
			{
				fightControlScript.GetComponent<CrocodileHunt_FightControlScript>().enemyFollowPoint[0] = frontFollow;
				StartCoroutine(WaitforRun(playerFront));
			}
		}
	}

	IEnumerator WaitforRun(GameObject obj)
	{
		obj.SetActive(false);
		yield return new WaitForSecondsRealtime(3);

		obj.SetActive(true);
	} 
	
	
}
