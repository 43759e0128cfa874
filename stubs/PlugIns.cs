// Stand-ins for the plug-ins that the scripts in src/ use, not the plug-ins themselves: a path
// mover (SWS), a joystick (ETCJoystick), a map marker, DOTween and the ad service (MyAdsManager),
// with only the members that src/ calls, and what the host part in example/ reads.
using UnityEngine;

namespace SWS
{
	/// <summary>
	/// Keeps whether it moves along its path, which it does from the start, and its speed.
	/// </summary>
	public class splineMove : MonoBehaviour
	{
		public float speed;
		public bool isMoving { get; private set; } = true;

		public void StartMove()
		{
			isMoving = true;
		}

		public void Stop()
		{
			isMoving = false;
		}

		public void ChangeSpeed(float value)
		{
			speed = value;
		}
	}
}

namespace DG.Tweening
{
	/// <summary>
	/// Only named by a using in src/: nothing of it is called.
	/// </summary>
	public static class DOTween
	{
	}
}

public class ETCJoystick : MonoBehaviour
{
	public bool activated = true;
}

public class MapMarker : MonoBehaviour
{
	public bool isActive;
}

/// <summary>
/// The ad service is not rebuilt: it prints where an ad would show.
/// </summary>
public class MyAdsManager : MonoBehaviour
{
	public void ShowSimpleAd()
	{
		Debug.Log("Ad: a full-screen ad would show here");
	}

	public void ShowBannerAd()
	{
		Debug.Log("Ad: a banner would show here");
	}
}
