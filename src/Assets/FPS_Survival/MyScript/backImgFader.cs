/*
 * Fades a black Image over the slides held by Loading. While t counts down, alpha is 1 - 4*|t -
 * 0.25|, so StartFade (t = 0.5) goes from clear to black in 0.25 s, swaps to the next slide at the
 * darkest point, then returns to clear.
 */
using UnityEngine;
using UnityEngine.UI;

public class backImgFader : MonoBehaviour {

	public GameObject stick;
	Loading ld;

	float t;

	Image img;
	bool b;

	public GameObject goTutors;

	void Awake()
	{
		img = GetComponent<Image> ();
		ld = GameObject.Find ("TextLoad").GetComponent <Loading> ();
		t = 1F / 4F;

		stick.GetComponent<Image> ().color = new Color (1F, 1F, 1F, 1F);
	}

	void Start () {
		stick.GetComponent<Image> ().color = new Color (0F, 0F, 0F, 0F);
	}

	public void StartFade()
	{
		// Ignored while a fade is running, so repeated calls cannot restart it.
		if (!b) {
			t = 1F / 2F;
			b = true;
		}
	}

	void Update () {
		if (t > 0F) {
			t -= Time.deltaTime;

			if (t < 1F / 4F && b) {
               
                ld.kk++;

               // Once kk passes 4, the tutorial ends: the joystick and tutors appear and time
               // stops. imgs is used at indexes up to 4.
               if (ld.kk>4)
               {
                        GameObject.Find("GameController").GetComponent<GameController>().joy2.SetActive (true);
                        goTutors.SetActive(true);
                        Time.timeScale = 0;
                        ld.imgs[ld.kk - 1].SetActive(false);
                        stick.GetComponent<Image>().color = new Color(1F, 1F, 1F, 1F);

                        ld.gm.bIntro = false;
                        ld.tutorstory.SetActive(false);
                }else
               {
                    ld.imgs[ld.kk - 1].SetActive(false);
                    ld.imgs[ld.kk].SetActive(true);
               }
               
                b = false;
			}
		} else {
			t = 0F;
			b = false;
		}

        img.color = new Color(0F, 0F, 0F, 1F - 4F * Mathf.Abs(t - 1F / 4F) );
    }

    
}
