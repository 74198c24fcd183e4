using UnityEngine;

public class PulseHalo : MonoBehaviour
{
    float t;

    // Update is called once per frame
    void Update()
    {
        // Accumulates scaled seconds, so it stops advancing while timeScale is 0.
        t += Time.deltaTime;
    }
}
