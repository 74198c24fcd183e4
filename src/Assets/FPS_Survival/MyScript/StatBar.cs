/*
 * Draws a stat as a fraction of its maximum, setting both the indicator's x scale and its Image
 * fill amount from pcur/pmax.
 */
using UnityEngine;
using UnityEngine.UI;

public class StatBar : MonoBehaviour
{
    public int pcur;
    public int pmax;

    public GameObject BarIndicator;
    public GameObject BarBack;

    float dx;   // own max delta stat

    public Image indicatorImage;
    public Color barColor = Color.white;

    void Awake()
    {
        indicatorImage = BarIndicator.GetComponent<Image>();
        indicatorImage.color = barColor;
    }

    public void SetCurrent(int a)
    {
        // Values clamp to [0, pmax]. With pmax 100, 150 draws a full bar and 40 draws 0.4.
        if (a < 0)
        {
            pcur = 0;
        }
        else
        if (a > pmax)
        {
            pcur = pmax;
        }
        else
        {
            pcur = a;
        }

        dx = (float)pcur / (float)pmax;

        if (dx > 1f)
        {
            dx = 1f;
        }
        else
        if (dx < 0f)
        {
            dx = 0f;
        }

        BarIndicator.transform.localScale = new Vector3(dx, 1, 1);
    }

    public void SetMax(int a)
    {
        // Zero or negative maxima are ignored, and the previous pmax is kept.
        if (a > 0)
        {
            pmax = a;
        }
    }

    /// <summary>
    /// The fill is refreshed every frame from pcur, whereas the scale changes only inside
    /// SetCurrent.
    /// </summary>
    void Update () {
        dx = (float)pcur / (float)pmax;

        if (dx > 1f)
        {
            dx = 1f;
        }
        else
        if (dx < 0f)
        {
            dx = 0f;
        }

        indicatorImage.fillAmount = dx;
    }
}
