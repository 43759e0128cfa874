using UnityEngine;

/// <summary>
/// Keeps the crocodile upright and tracks whether it is inside a Water trigger.
/// </summary>
public class CrocodileHunt_KeepUp : MonoBehaviour 
{
	Quaternion rot;
	/// <summary>
	/// Read on resume to pick the under-water or normal track.
	/// </summary>
	public bool inWater;

	// Initilaizing variables
    void Start () 
	{
		inWater = false;
		rot = gameObject.transform.rotation;
	}
	
	//When player touches the floor it resets the rotation to keep him upright, and marks when he enters the water...
	void OnTriggerEnter(Collider other)
	{
		if (other.tag.Equals ("Floor")) 
		{
			Debug.Log ("Upside Down");
			// Clears all rotation, heading included, not only the tilt.
			rot.eulerAngles = new Vector3(0, 0, 0);
			gameObject.transform.rotation = rot;
		}
		if (other.tag.Equals ("Water")) 
		{
			inWater = true;
		}
	}
	void OnTriggerExit(Collider other)
	{
		if (other.tag.Equals ("Water")) 
		{
			inWater = false;
		}
	}
}
