using UnityEngine;

public class TutorStart : MonoBehaviour
{
	// Use this for initialization
	void Start()
	{

	}

	/// <summary>
	/// Sets global time scale; 0 pauses scaled timers, including RadiationZone ticks.
	/// </summary>
	public void SetTScale(float t)
    {
        Time.timeScale = t;
    }
}
