using UnityEngine;

public class Loading : MonoBehaviour {
	public GameObject[] imgs;
	public GameObject tutorstory;
	public GameController gm;
	public backImgFader bfader;
	
	private UnityEngine.UI.Text txt;
	private string[] s;
	
	private float t;
	private int k;
	public int kk;
	
	void Awake () {
		txt = GetComponent<UnityEngine.UI.Text>();
		s = new string[3];
		s[0] = ".";
		s[1] = "..";
		s[2] = "...";
		txt.text = s[0];
		imgs[kk].SetActive(true);
	}
	
	void Update () {
		t += Time.deltaTime;
		if(t>0.75f)
		{
			t = 0;
			k++;
			if(k>2)
			{
				k = 0;
			}
			txt.text = s[k];
		}
	}
}
