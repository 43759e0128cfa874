/*
 * Maps each call to Animator.Play on a named state, which starts that state at once instead of
 * waiting for parameter-driven transitions. Idle_sws plays Eat, LockBack_sws plays Idle and
 * Swallow plays Vanish.
 */
using UnityEngine;


public class CrocodileHunt_FarmAnimalsAnimation : MonoBehaviour {

	public void Walking_sws()
	{
		GetComponent<Animator>().Play("Walk");		
	}

	public void Idle_sws()
	{
		GetComponent<Animator>().Play("Eat");
	}

	public void LockBack_sws()
	{
		GetComponent<Animator>().Play("Idle");
	}
	public void Running_sws()
	{
		GetComponent<Animator>().Play("Run");		
	}

	public void GotAttacked()
	{
		GetComponent<Animator>().Play("Die");
		
	}

	public void Swallow()
	{
		GetComponent<Animator>().Play("Vanish");
		
	}
	
	public void Attack()
	{
		GetComponent<Animator>().Play("Attack");
		
	}
}
