/*
 * Drives the level-select screen. Every frame it reads the LevelNN keys GameManager writes and
 * shows or hides each levelNNL object. A value of 1 for level N deactivates the object for level
 * N+1; any other value, or a missing key (GetInt returns 0), activates it. Each LevelNN button
 * stores a number in the static levelToLoad and loads scene 27, while Escape freezes time and
 * shows QuitPanel, which Yes and No answer.
 */
using UnityEngine;

public class LevelSelection : MonoBehaviour {

	public GameObject level02L;
	public GameObject level03L;
	public GameObject level04L;
	public GameObject level05L;
	public GameObject level06L;
	public GameObject level07L;
	public GameObject level08L;
	public GameObject level09L;
	public GameObject level10L;
	public GameObject level11L;
	public GameObject level12L;
	public GameObject level13L;
	public GameObject level14L;
	public GameObject level15L;
	public GameObject level16L;
	public GameObject level17L;
	public GameObject level18L;
	public GameObject level19L;
	public GameObject level20L;
	public GameObject level21L;
	public GameObject level22L;
	public GameObject level23L;
	public GameObject level24L;
	public GameObject level25L;

	/// <summary>
	/// Static, so it survives the scene load; each button stores its level number plus one, so
	/// Level05 stores 6.
	/// </summary>
	public static int levelToLoad;

	public GameObject QuitPanel;

	/// <summary>
	/// The quit panel starts hidden, and only Escape in Update shows it.
	/// </summary>
	void Start () {QuitPanel.SetActive(false);
}
	void Update () {
	// The time freeze set here is undone only by No.
	if (Input.GetKeyDown(KeyCode.Escape))
		{
		Time.timeScale = 0;
		QuitPanel.SetActive(true);
		}
		// Polled every frame, so saved progress shows without a reload. Level 1 has no object
		// here. For example, Level03 = 1 deactivates level04L, while a missing Level04 key keeps
		// level05L active.
		if(PlayerPrefs.GetInt("Level01") == 1)
		{level02L.SetActive(false);}
		else{level02L.SetActive(true);}
		if(PlayerPrefs.GetInt("Level02") == 1)
		{level03L.SetActive(false);}
		else{level03L.SetActive(true);}
		if(PlayerPrefs.GetInt("Level03") == 1)
		{level04L.SetActive(false);}
		else{level04L.SetActive(true);}
		if(PlayerPrefs.GetInt("Level04") == 1)
		{level05L.SetActive(false);}
		else{level05L.SetActive(true);}
		if(PlayerPrefs.GetInt("Level05") == 1)
		{level06L.SetActive(false);}
		else{level06L.SetActive(true);}
		if(PlayerPrefs.GetInt("Level06") == 1)
		{level07L.SetActive(false);}
		else{level07L.SetActive(true);}
		if(PlayerPrefs.GetInt("Level07") == 1)
		{level08L.SetActive(false);}
		else{level08L.SetActive(true);}
		if(PlayerPrefs.GetInt("Level08") == 1)
		{level09L.SetActive(false);}
		else{level09L.SetActive(true);}
		if(PlayerPrefs.GetInt("Level09") == 1)
		{level10L.SetActive(false);}
		else{level10L.SetActive(true);}
		if(PlayerPrefs.GetInt("Level10") == 1)
		{level11L.SetActive(false);}
		else{level11L.SetActive(true);}
		if(PlayerPrefs.GetInt("Level11") == 1)
		{level12L.SetActive(false);}
		else{level12L.SetActive(true);}
		if(PlayerPrefs.GetInt("Level12") == 1)
		{level13L.SetActive(false);}
		else{level13L.SetActive(true);}
		if(PlayerPrefs.GetInt("Level13") == 1)
		{level14L.SetActive(false);}
		else{level14L.SetActive(true);}
		if(PlayerPrefs.GetInt("Level14") == 1)
		{level15L.SetActive(false);}
		else{level15L.SetActive(true);}
		if(PlayerPrefs.GetInt("Level15") == 1)
		{level16L.SetActive(false);}
		else{level16L.SetActive(true);}
		if(PlayerPrefs.GetInt("Level16") == 1)
		{level17L.SetActive(false);}
		else{level17L.SetActive(true);}
		if(PlayerPrefs.GetInt("Level17") == 1)
		{level18L.SetActive(false);}
		else{level18L.SetActive(true);}
		if(PlayerPrefs.GetInt("Level18") == 1)
		{level19L.SetActive(false);}
		else{level19L.SetActive(true);}
		if(PlayerPrefs.GetInt("Level19") == 1)
		{level20L.SetActive(false);}
		else{level20L.SetActive(true);}
		if(PlayerPrefs.GetInt("Level20") == 1)
		{level21L.SetActive(false);}
		else{level21L.SetActive(true);}
		if(PlayerPrefs.GetInt("Level21") == 1)
		{level22L.SetActive(false);}
		else{level22L.SetActive(true);}
		if(PlayerPrefs.GetInt("Level22") == 1)
		{level23L.SetActive(false);}
		else{level23L.SetActive(true);}
		if(PlayerPrefs.GetInt("Level23") == 1)
		{level24L.SetActive(false);}
		else{level24L.SetActive(true);}
		if(PlayerPrefs.GetInt("Level24") == 1)
		{level25L.SetActive(false);}
		else{level25L.SetActive(true);}
	}

	/// <summary>
	/// All 25 handlers follow one pattern: set levelToLoad to N + 1, then load scene index 27.
	/// Level01 stores 2 and Level25 stores 26.
	/// </summary>
	public void Level01(){
	levelToLoad = 2;
		Application.LoadLevel(27);
	}
	public void Level02(){
	levelToLoad = 3;
		Application.LoadLevel(27);
	}
	public void Level03(){
	levelToLoad = 4;
		Application.LoadLevel(27);
	}
	public void Level04(){
		levelToLoad = 5;
		Application.LoadLevel(27);
	}
	public void Level05(){
		levelToLoad = 6;
		Application.LoadLevel(27);
	}
	public void Level06(){
		levelToLoad = 7;
		Application.LoadLevel(27);
	}
	public void Level07(){
		levelToLoad = 8;
		Application.LoadLevel(27);
	}

	public void Level08(){
		levelToLoad = 9;
		Application.LoadLevel(27);
	}

	public void Level09(){
		levelToLoad = 10;
		Application.LoadLevel(27);
	}

	public void Level10(){
		levelToLoad = 11;
		Application.LoadLevel(27);
	}

	public void Level11(){
		levelToLoad = 12;
		Application.LoadLevel(27);
	}

	public void Level12(){
		levelToLoad = 13;
		Application.LoadLevel(27);
	}

	public void Level13(){
		levelToLoad = 14;
		Application.LoadLevel(27);
	}

	public void Level14(){
		levelToLoad = 15;
		Application.LoadLevel(27);
	}

	public void Level15(){
		levelToLoad = 16;
		Application.LoadLevel(27);
	}

	public void Level16(){
		levelToLoad = 17;
		Application.LoadLevel(27);
	}

	public void Level17(){
		levelToLoad = 18;
		Application.LoadLevel(27);
	}

	public void Level18(){
		levelToLoad = 19;
		Application.LoadLevel(27);
	}

	public void Level19(){
		levelToLoad = 20;
		Application.LoadLevel(27);
	}

	public void Level20(){
		levelToLoad = 21;
		Application.LoadLevel(27);
	}

	public void Level21(){
		levelToLoad = 22;
		Application.LoadLevel(27);
	}

	public void Level22(){
		levelToLoad = 23;
		Application.LoadLevel(27);
	}

	public void Level23(){
		levelToLoad = 24;
		Application.LoadLevel(27);
	}

	public void Level24(){
		levelToLoad = 25;
		Application.LoadLevel(27);
	}

	public void Level25(){
		levelToLoad = 26;
		Application.LoadLevel(27);
	}

	/// <summary>
	/// Scene 0 is the same scene Credits returns to.
	/// </summary>
	public void Back(){
		Application.LoadLevel(0);
	}

	public void Yes()
	{Application.Quit();
	}
	
	/// <summary>
	/// Restores timeScale 1 and hides QuitPanel, reversing what Escape set.
	/// </summary>
	public void No()
	{Time.timeScale = 1;
		QuitPanel.SetActive(false);
	}
}
