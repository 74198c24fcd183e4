using UnityEngine;

public class IntroAndSkip : MonoBehaviour {

	public float timeout = 4;
	private float timerCurrent;
	public GameObject[] objectsToSkip;
	public int i;
	public Animator animator;
	public PlayIntro playIntro;

	public GameController gameController;

	void Start () 
	{
		if(animator == null)
		{
			animator = GetComponent<Animator>();
		}
	}
	
	void Update () 
	{
		if(animator.enabled == false)
		{
			if(timerCurrent > 0)
			{
				timerCurrent -= Time.deltaTime;
			}
			else
			{
				if(i < objectsToSkip.Length)
				{
					SkipCurrentWindow();
				}
				else
				{
					enabled = false;
				}
			}
		}
	}

	public void SetStart()
	{
		animator.enabled = false;
		timerCurrent = 0;
		objectsToSkip[0].SetActive(true);
	}

	public void SkipCurrentWindow()
	{
		if(i >= objectsToSkip.Length-1)
		{
			playIntro.FinishCamera();
			gameController.SwitchIntro(false);
			gameController.OpenTutor();
		}
		else
		{
			objectsToSkip[i].SetActive(false);
			objectsToSkip[i+1].SetActive(true);
			i++;
			timerCurrent = timeout;
		}
	}
}
