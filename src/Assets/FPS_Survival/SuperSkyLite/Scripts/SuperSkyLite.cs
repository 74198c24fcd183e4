/*
 * Serializable groups of sky settings: location and time, day and night tone, sun and moon light,
 * and cloud look. They hold values and defaults only, with no methods.
 */
using UnityEngine;

//-------------------------------------------------------------------------

[System.Serializable]
public class CycleParameters
{
    public float Latitude = 0.0f;   // North-South position on the globe in degrees [-90, 90].

    public float Longitude = 0.0f;  // East-West position on the globe in degrees [-180, 180].

    public float TimeOfDay = 12.0f; // The current time in 24-hour format [0.0 to 24.0].

    /// <summary>
    /// JulianDate is a float, so fractional days can be stored even though the stated range is
    /// whole days.
    /// </summary>
    public float JulianDate = 180;  // The current day of the year [1 to 365].
}

//-------------------------------------------------------------------------

[System.Serializable]
public class DayParameters
{
    /// <summary>
    /// These are public fields of a [System.Serializable] class, so the defaults are only starting
    /// values; values saved through the Unity inspector replace them.
    /// </summary>
    public float RayleighMultiplier = 1.0f;

    public float MieMultiplier = 0.1f;

    public float Brightness = 10.0f;

    public float Haziness = 0.5f;

    public Color Color = Color.black;
}

//-------------------------------------------------------------------------

[System.Serializable]
public class NightParameters
{
    public float Haziness = 0.5f;

    public Color Color = Color.black;

    public Color HazeColor = Color.black;

    /// <summary>
    /// Defaults to Color.clear, which is fully transparent, while the other night colours default
    /// to opaque black.
    /// </summary>
    public Color CloudColor = Color.clear;
}

//-------------------------------------------------------------------------

[System.Serializable]
public class SunParameters
{
    public float LightIntensity = 0.75f;

    public float Falloff = 1.25f;

    public float Coloring = 0.25f;
}

//-------------------------------------------------------------------------

[System.Serializable]
public class MoonParameters
{
    public float Phase = 0.0f;

    public float LightIntensity = 0.05f;

    public Color HaloColor = Color.black;
}

//-------------------------------------------------------------------------

[System.Serializable]
public class CloudParameters
{
    public float Tone = 1.5f;

    public float Shading = 0.5f;

    public float Density = 1.0f;

    public float Sharpness = 1.0f;

    public float Speed1 = 0.5f;

    public float Speed2 = 1.0f;

    public float Scale1 = 3.0f;

    public float Scale2 = 7.0f;
}
