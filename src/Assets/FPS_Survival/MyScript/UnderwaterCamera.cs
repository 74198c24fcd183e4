/*
 * Tracks whether the camera is at or below waterLevel. Fog colour and density, clear flags and the
 * oxygen bar objects switch only at the moment it crosses. PlayerData reads isUnder to choose
 * oxygen drain or refill.
 */
using UnityEngine;

public class UnderwaterCamera : MonoBehaviour
{
    public GameObject[] barOxygenObjects;

    public float waterLevel = 30.014f;
    public Color fogColorUnder;
    public Color fogColorOver;
    public float fogDensityUnder = 0.05f;
    public float fogDensityOver = 0.005f;

    public bool isUnder;

    private Camera cam;

    void Start()
    {
        if (cam == null)
        {
            cam = GetComponent<Camera>();
        }
    }

    void Update()
    {
        // The isUnder checks make each branch run once per crossing rather than every frame. A y
        // equal to waterLevel counts as under.
        if (transform.position.y <= waterLevel && !isUnder)
        {
            RenderSettings.fogColor = fogColorUnder;
            RenderSettings.fogDensity = fogDensityUnder;
            cam.clearFlags = CameraClearFlags.SolidColor;
            isUnder = true;

            foreach (var item in barOxygenObjects)
            {
                item.SetActive(true);
            }
        }

        if (transform.position.y > waterLevel && isUnder)
        {
            RenderSettings.fogColor = fogColorOver;
            RenderSettings.fogDensity = fogDensityOver;
            cam.clearFlags = CameraClearFlags.Skybox;
            isUnder = false;

            foreach (var item in barOxygenObjects)
            {
                item.SetActive(false);
            }
        }
    }
}
