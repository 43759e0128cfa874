/*
 * Each public method looks up this object's Animator and jumps straight to one named state, so
 * callers choose walking, idling, running or death just by which method they call.
 */
using UnityEngine;

public class CrocodileHunt_PeoplesAnimation : MonoBehaviour {

    public void Walking_sws()
    {
        GetComponent<Animator>().Play("Walk_Humanoid");
    }
    public void Idle_sws()
    {
        GetComponent<Animator>().Play("Idle_Humanoid");
    }
    public void LockBack_sws()
    {
        GetComponent<Animator>().Play("Idle_Humanoid");
    }
    public void Running_sws()
    {
         GetComponent<Animator>().Play("Run_Humanoid");
    }
    public void GotAttacked()
    {
         GetComponent<Animator>().Play("Death_Humanoid");
    }
}
