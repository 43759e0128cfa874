/*
 * Handles a vehicle target moving on a spline. The first "Player" contact locks both joysticks,
 * bites, plays the explosion, stops the vehicle, swaps its mesh for the exploded model and hides
 * the driver. Three real-time seconds later it updates the kill count, unlocks the controls, idles
 * the crocodile and destroys the vehicle.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class CrocodileHunt_Explode : MonoBehaviour {

	public GameObject driver;
	public GameObject wheels;
	public GameObject explosionParticles;
	public GameObject explodedBike;
	public GameObject targetPerson;
	public bool isEatable;
	public GameObject mainControls;
	public bool  isQuadBike;

	CrocodileHunt_AnimationControlScript crocodileAnimatorScript;
	bool isDied;

	public GameObject gamePlayScript;


	// Use this for initialization
	void Start()
	{
		isDied = false;
		crocodileAnimatorScript = FindObjectOfType<CrocodileHunt_AnimationControlScript>();
	}

	// Update is called once per frame
	void Update()
	{

	}

	void OnTriggerEnter(Collider other)
	{
		if (other.tag.Equals("Player") && isDied == false)
		{
			mainControls.transform.GetChild(0).GetComponent<ETCJoystick>().activated = false;
			mainControls.transform.GetChild(1).GetComponent<ETCJoystick>().activated = false;
			crocodileAnimatorScript.Bite();

			CrocodileHunt_SoundManager.PlaySound(CrocodileHunt_SoundManager.NameOfSounds.ExplosionSound);

			gameObject.GetComponent<SWS.splineMove>().Stop();

			gameObject.GetComponent<MeshRenderer>().enabled = false;

			if (isQuadBike == true)
			{
				wheels.SetActive(false);
				explodedBike.SetActive(true);
			}

			else
			{
				explodedBike.SetActive(true);
			}
			

			explosionParticles.SetActive(true);
			StartCoroutine(destroyVehicle());
			// Set within the same call as the checks, so any later contact is ignored.
			isDied = true;
			driver.SetActive(false);
		}
	}

	IEnumerator destroyVehicle()
	{
		yield return new WaitForSecondsRealtime(3);
		// Only eatable vehicles lower killCount, but UpdateKillCount runs either way.
		if (isEatable == true)
		{
			gamePlayScript.GetComponent<CrocodileHunt_GamePlay>().killCount -= 1;
		}

		
		gamePlayScript.GetComponent<CrocodileHunt_GamePlay>().UpdateKillCount();
		mainControls.transform.GetChild(0).GetComponent<ETCJoystick>().activated = true;
		mainControls.transform.GetChild(1).GetComponent<ETCJoystick>().activated = true;
		crocodileAnimatorScript.Idle();

		if(isQuadBike == true)
          {
			// A quad bike destroys its parent object, which also removes this object and
			// everything else under that parent.
			Destroy(transform.parent.gameObject);
			
		}
        else
          {
			Destroy(gameObject);

		}


		
	}
}
