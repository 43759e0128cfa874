using UnityEngine;


/// <summary>
/// Forwards the attack button to every active fighting enemy.
/// </summary>
public class CrocodileHunt_ControlsAPI : MonoBehaviour {

	public GameObject[] enemies;
	/// <summary>
	/// Attack Events From Buttons Joyticks etc
	/// </summary>


	// Use this for initialization
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{

	}

	public void RegisterAttackEvent()
	{
		for (int i = 0; i < enemies.Length; i++)
		{
			// Inactive enemies are skipped; their BitingTime would return without setting the
			// counter flag anyway.
			if (enemies[i].active)
			{
				enemies[i].GetComponent<CrocodileHunt_FightControlScript>().CrocodileCounter();
			}

		}
	} 
	
}
