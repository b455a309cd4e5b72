/*
 * Plays the attached audio at normal time scale, then loads scene 0 on Escape or when the tween
 * ends.
 */
using UnityEngine;

public class Credits : MonoBehaviour {
	void Start () {
		Time.timeScale = 1;
		GetComponent<AudioSource>().Play();
	}
	
	void Update () {
		if (Input.GetKeyDown(KeyCode.Escape))
		{Application.LoadLevel(0);
		}
	}
	
	public void OnTweenFinished ()
	{
			Application.LoadLevel(0);	
	}
}
