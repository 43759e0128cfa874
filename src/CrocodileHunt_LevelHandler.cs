using UnityEngine;

/// <summary>
/// One per level object. Its lists hold the targets the gameplay script counts for this level's
/// type.
/// </summary>
public class CrocodileHunt_LevelHandler : MonoBehaviour 
{
	public GameObject[] healthBars,targetsToKill,targetsToExplode,enemiesToFight;
	public enum LevelTypeEnum{ Kill, Explosion, Fight };
	public LevelTypeEnum levelType;

	//If level type is Kill then it'll mark all the people to kill, if level type is Explosion then mark all vehicles to explode and
	//if level type is Fight then mark all the enemies to fight and show their health bars...
	void Start () 
	{
		// Only the list for this type is enabled and flagged. Each object needs a MapMarker and
		// the matching Alert, Explode or FightControlScript component, or GetComponent returns
		// null and the loop throws.
		if (levelType == LevelTypeEnum.Kill) 
		{
			MarkPeopleToKill ();
		} 
		else if (levelType == LevelTypeEnum.Explosion) 
		{
			MarkVehiclesToExplode ();
		}
		else if (levelType == LevelTypeEnum.Fight) 
		{
			MarkEnemyToFight ();
			// Health bars show only on Fight levels.
			for (int i = 0; i < healthBars.Length; i++) 
			{
				healthBars [i].SetActive (true);
			}
		}
	}


	//Mark the given targets as assigned...
	void MarkPeopleToKill()
	{
		for (int i = 0; i < targetsToKill.Length; i++) 
		{
			targetsToKill [i].SetActive (true);
			targetsToKill [i].GetComponent<MapMarker> ().isActive = true;
			targetsToKill [i].GetComponent<CrocodileHunt_Alert> ().isEatable = true;
		}
	}

	//mark all veicles to explode...
	void MarkVehiclesToExplode()
	{
		for (int i = 0; i < targetsToExplode.Length; i++) 
		{
			targetsToExplode [i].SetActive (true);
			targetsToExplode [i].GetComponent<MapMarker> ().isActive = true;
			targetsToExplode [i].GetComponent<CrocodileHunt_Explode> ().isEatable = true;
		}
	}

	//Mark all enemy to fight...
	void MarkEnemyToFight()
	{
		for (int i = 0; i < enemiesToFight.Length; i++) 
		{
			enemiesToFight [i].SetActive (true);
			enemiesToFight [i].GetComponent<MapMarker> ().isActive = true;
			enemiesToFight [i].GetComponent<CrocodileHunt_FightControlScript> ().isEatable = true;
		}
	}
}
