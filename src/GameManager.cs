/*
 * Runs one level's parking goal and its menus. The trigger callbacks set _isParking while the
 * player car sits slowly inside this object's trigger. Update turns that into a five-second fill
 * of ParkingBar, then a party-popper countdown, then a completion delay. After that it freezes
 * time, shows the completion tweens, plays at most one interstitial and saves a PlayerPrefs key
 * for the scene. A parallel fail path starts once _isOver is true, and the public button handlers
 * pause, resume, reload or leave the scene while toggling the RCC canvas, the UI tweens and the
 * AdMob banner.
 */
using UnityEngine;
using admob;

public class GameManager : MonoBehaviour {

	/// <summary>
	/// These flags are static, so they outlive a scene load; Start clears them before the level
	/// runs.
	/// </summary>
	public static bool _isComplete;
	public static bool _isOver;

	public GameObject PartyPopper1;
	public GameObject PartyPopper2;
	public GameObject PartyPopper3;
	public GameObject PartyPopper4;

	public Canvas RccCanvas;
	public GameObject PlayerCar;
	/// <summary>
	/// OnTriggerStay sets this and OnTriggerExit clears it; Update reads it every frame to grow or
	/// drain ParkingTimer.
	/// </summary>
	[HideInInspector]public bool _isParking;
	public static bool _isMission = false;
	/// <summary>
	/// The completion and failure paths share this flag, so once either shows an interstitial,
	/// neither shows another until Start runs again.
	/// </summary>
	[HideInInspector]public bool adBool;
	public bool Native;

	/// <summary>
	/// Seconds the party poppers run after parking succeeds. It counts down only while _isMission
	/// is true and sets _isComplete at zero; Start does not reset it, so the Inspector value
	/// applies.
	/// </summary>
	public float ParticleEffectTimer = 3f;
	/// <summary>
	/// Start overwrites this with 2 and levelFailTimer with 1, so Inspector values for these two
	/// have no effect.
	/// </summary>
	public float levelCompleteTimer = 1f;
	public float levelFailTimer = 1f;

	public TweenPosition ControlsPanel;
	public TweenAlpha MainPanel;
	public TweenPosition BeforeGameOverPanel;
	public TweenAlpha GameOverPanel;
	public TweenPosition GameOverRightContainer;
	public TweenScale GameOverLeftContainer;
	public TweenAlpha GameCompletedPanel;
	public TweenPosition GameCompleteTopContainer;
	public TweenScale GameCompleteRightContaner;
	public TweenPosition GameCompleteLeftContainer;
	public TweenAlpha QuitGamePanel;
	public TweenScale QuitTopPanel;
	public TweenPosition QuitBottomPanel;
	public TweenAlpha PauseGamePanel;
	public TweenScale PauseTopContainer;
	public TweenPosition PauseRightContainer;
	public TweenPosition PauseLeftContainer;
	public TweenPosition SettingsPanel;

	public UISlider visibilitySlider;
	public Camera mainCamera;

	/// <summary>
	/// Seconds spent parked, clamped at 0 from below; reaching 5 fills ParkingBar and sets
	/// _isMission.
	/// </summary>
	public float ParkingTimer;
	public UISprite ParkingBar;
	public UILabel LevelFailTimerText;

	void Awake () 
	{PlayerCar = GameObject.FindGameObjectWithTag("Player");
	}

	void Start (){
		Admob.Instance().removeBanner("defaultBanner");
		_isMission = false;
		adBool = false;
		Native = false;
		_isOver = false;
		_isComplete = false;
		// Time.timeScale and AudioListener.pause persist across scene loads, and Pause, Escape and
		// completion leave them at 0 and true, so they are restored here.
		Time.timeScale = 1;
		AudioListener.pause = false;
		PartyPopper1.GetComponent<TriggerParticlesTimer>().enabled = false;
		PartyPopper2.GetComponent<TriggerParticlesTimer>().enabled = false;
		PartyPopper3.GetComponent<TriggerParticlesTimer>().enabled = false;
		PartyPopper4.GetComponent<TriggerParticlesTimer>().enabled = false;

		// Only the control-choice panel is shown at start. Every other panel plays back to its
		// hidden state, and RccCanvas stays off until ButtonControl or TiltControl runs.
		ControlsPanel.PlayForward();
		MainPanel.PlayReverse();
		BeforeGameOverPanel.PlayReverse();
		GameOverPanel.PlayReverse();
		GameOverRightContainer.PlayReverse();
		GameOverLeftContainer.PlayReverse();
		GameCompletedPanel.PlayReverse();
		GameCompleteTopContainer.PlayReverse();
		GameCompleteRightContaner.PlayReverse();
		GameCompleteLeftContainer.PlayReverse();
		QuitGamePanel.PlayReverse();
		QuitTopPanel.PlayReverse();
		QuitBottomPanel.PlayReverse();
		PauseGamePanel.PlayReverse();
		PauseTopContainer.PlayReverse();
		PauseRightContainer.PlayReverse();
		PauseLeftContainer.PlayReverse();
		SettingsPanel.PlayReverse();

		adBool = false;
		levelFailTimer = 1f;
		levelCompleteTimer = 2f;
		RccCanvas.GetComponent<Canvas>().enabled = false;	

		// On first run the default 0.35 is stored, which Update turns into a far clip plane of 350
		// units.
		if (PlayerPrefs.HasKey("VISIBILITY")) 
		visibilitySlider.value = PlayerPrefs.GetFloat("VISIBILITY");
		else {
		visibilitySlider.value = 0.35f;
		PlayerPrefs.SetFloat("VISIBILITY",visibilitySlider.value);
		}

	}

	void Update () 
	{
		// Phase two begins after 5 seconds of parking: the poppers are enabled and
		// ParticleEffectTimer drains. With 3 seconds, for example, _isComplete becomes true about
		// 3 seconds later.
		if (_isMission == true) 
		{
			if(ParticleEffectTimer > 0)
			{
				Admob.Instance().removeBanner("defaultBanner");
				ParkingBar.enabled = false;
				ParticleEffectTimer -= Time.deltaTime;
				PartyPopper1.GetComponent<TriggerParticlesTimer>().enabled = true;
				PartyPopper2.GetComponent<TriggerParticlesTimer>().enabled = true;
				PartyPopper3.GetComponent<TriggerParticlesTimer>().enabled = true;
				PartyPopper4.GetComponent<TriggerParticlesTimer>().enabled = true;
			}
			if(ParticleEffectTimer <= 0)
			{_isComplete = true;
			}
		}

		// Applied every frame, so slider moves take effect at once; 0.35 gives 350 and 1 gives
		// 1000.
		mainCamera.farClipPlane = visibilitySlider.value * 1000;

		// Escape freezes time and audio and opens the quit dialog; No undoes this and Yes quits.
		if (Input.GetKeyDown(KeyCode.Escape))
		{	AudioListener.pause = true;
			Admob.Instance().removeBanner("defaultBanner");
			Time.timeScale = 0;
			QuitGamePanel.PlayForward();
			QuitTopPanel.PlayForward();
			QuitBottomPanel.PlayForward();
			RccCanvas.GetComponent<Canvas>().enabled = false;
		}

		// The bar fills at one unit per second while parked, so 2.5 seconds gives a fillAmount of
		// 0.5. At 5 seconds _isMission latches, and leaving the bay afterwards does not clear it.
		if(_isParking == true)
		{ParkingTimer = ParkingTimer + Time.deltaTime;
			ParkingBar.fillAmount = ParkingTimer/ 5f;
			if(ParkingTimer >= 5f)
			{_isMission = true;
			}
		}

		// Phase three waits levelCompleteTimer seconds (2, set in Start) with the car controls
		// hidden before showing the result.
		if (_isComplete == true && levelCompleteTimer > 0) 
		{
			levelCompleteTimer = levelCompleteTimer - Time.deltaTime;
			RccCanvas.GetComponent<Canvas>().enabled = false;
		}
		// With timeScale at 0, Time.deltaTime is zero, so every timer above stops. This block then
		// runs again on each later frame while _isComplete stays true, showing the banner and
		// writing the progress key again, and adBool limits the interstitial to one.
		if (_isComplete == true && levelCompleteTimer <= 0) 
		{
			Time.timeScale = 0;
			ParkingBar.enabled = false;

			GameCompletedPanel.PlayForward();
			GameCompleteTopContainer.PlayForward();
			GameCompleteRightContaner.PlayForward();
			GameCompleteLeftContainer.PlayForward();
			MainPanel.PlayReverse();
			Admob.Instance().removeBanner("defaultBanner");
			Admob.Instance().showBannerRelative(AdSize.MediumRectangle, AdPosition.MIDDLE_LEFT ,0, "defaultBanner");


			// On completion the networks are tried in this order: Vungle, Unity Ads, Heyzap, then
			// AdMob. The first ready one plays. If none is ready, adBool stays false and the check
			// repeats next frame.
			if(adBool == false)
			{
				if(Vungle.isAdvertAvailable("YOUR_VUNGLE_PLACEMENT_ID"))
				{Vungle.playAd("YOUR_VUNGLE_PLACEMENT_ID");
					Vungle.loadAd("YOUR_VUNGLE_PLACEMENT_ID");
					adBool = true;
				}
				else if (UnityEngine.Advertisements.Advertisement.IsReady ()){
					UnityEngine.Advertisements.Advertisement.Show ();
					adBool = true;
				} 
				else if(Heyzap.HZInterstitialAd.IsAvailable ()){
					Heyzap.HZInterstitialAd.Show();
					Heyzap.HZInterstitialAd.Fetch();
					adBool = true;
				}
				else if (Admob.Instance().isInterstitialReady()) 
				{Admob.Instance().showInterstitial();
					Admob.Instance().loadInterstitial();
					adBool = true;
				} 
			}


			// Marks the current scene as beaten by its name: scene "Level 7" stores Level07 = 1,
			// which LevelSelection reads to change level08L. A name that matches no branch saves
			// nothing.
			if (Application.loadedLevelName == "Level 1")
			{PlayerPrefs.SetInt("Level01", 1);}
			if (Application.loadedLevelName == "Level 2")
			{PlayerPrefs.SetInt("Level02", 1);}
			if (Application.loadedLevelName == "Level 3")
			{PlayerPrefs.SetInt("Level03", 1);}
			if (Application.loadedLevelName == "Level 4")
			{PlayerPrefs.SetInt("Level04", 1);}
			if (Application.loadedLevelName == "Level 5")
			{PlayerPrefs.SetInt("Level05", 1);}
			if (Application.loadedLevelName == "Level 6")
			{PlayerPrefs.SetInt("Level06", 1);}
			if (Application.loadedLevelName == "Level 7")
			{PlayerPrefs.SetInt("Level07", 1);}
			if (Application.loadedLevelName == "Level 8")
			{PlayerPrefs.SetInt("Level08", 1);}
			if (Application.loadedLevelName == "Level 9")
			{PlayerPrefs.SetInt("Level09", 1);}
			if (Application.loadedLevelName == "Level 10")
			{PlayerPrefs.SetInt("Level10", 1);}
			if (Application.loadedLevelName == "Level 11")
			{PlayerPrefs.SetInt("Level11", 1);}
			if (Application.loadedLevelName == "Level 12")
			{PlayerPrefs.SetInt("Level12", 1);}
			if (Application.loadedLevelName == "Level 13")
			{PlayerPrefs.SetInt("Level13", 1);}
			if (Application.loadedLevelName == "Level 14")
			{PlayerPrefs.SetInt("Level14", 1);}
			if (Application.loadedLevelName == "Level 15")
			{PlayerPrefs.SetInt("Level15", 1);}
			if (Application.loadedLevelName == "Level 16")
			{PlayerPrefs.SetInt("Level16", 1);}
			if (Application.loadedLevelName == "Level 17")
			{PlayerPrefs.SetInt("Level17", 1);}
			if (Application.loadedLevelName == "Level 18")
			{PlayerPrefs.SetInt("Level18", 1);}
			if (Application.loadedLevelName == "Level 19")
			{PlayerPrefs.SetInt("Level19", 1);}
			if (Application.loadedLevelName == "Level 20")
			{PlayerPrefs.SetInt("Level20", 1);}
			if (Application.loadedLevelName == "Level 21")
			{PlayerPrefs.SetInt("Level21", 1);}
			if (Application.loadedLevelName == "Level 22")
			{PlayerPrefs.SetInt("Level22", 1);}
			if (Application.loadedLevelName == "Level 23")
			{PlayerPrefs.SetInt("Level23", 1);}
			if (Application.loadedLevelName == "Level 24")
			{PlayerPrefs.SetInt("Level24", 1);}
			if (Application.loadedLevelName == "Level 25")
			{PlayerPrefs.SetInt("Level25", 1);}

			// Scenes named "01" to "14" store Bike01 to Bike14 in the same way.
			if (Application.loadedLevelName == "01")
			{PlayerPrefs.SetInt("Bike01", 1);}
			if (Application.loadedLevelName == "02")
			{PlayerPrefs.SetInt("Bike02", 1);}
			if (Application.loadedLevelName == "03")
			{PlayerPrefs.SetInt("Bike03", 1);}
			if (Application.loadedLevelName == "04")
			{PlayerPrefs.SetInt("Bike04", 1);}
			if (Application.loadedLevelName == "05")
			{PlayerPrefs.SetInt("Bike05", 1);}
			if (Application.loadedLevelName == "06")
			{PlayerPrefs.SetInt("Bike06", 1);}
			if (Application.loadedLevelName == "07")
			{PlayerPrefs.SetInt("Bike07", 1);}
			if (Application.loadedLevelName == "08")
			{PlayerPrefs.SetInt("Bike08", 1);}
			if (Application.loadedLevelName == "09")
			{PlayerPrefs.SetInt("Bike09", 1);}
			if (Application.loadedLevelName == "10")
			{PlayerPrefs.SetInt("Bike10", 1);}
			if (Application.loadedLevelName == "11")
			{PlayerPrefs.SetInt("Bike11", 1);}
			if (Application.loadedLevelName == "12")
			{PlayerPrefs.SetInt("Bike12", 1);}
			if (Application.loadedLevelName == "13")
			{PlayerPrefs.SetInt("Bike13", 1);}
			if (Application.loadedLevelName == "14")
			{PlayerPrefs.SetInt("Bike14", 1);}
		}

		// Leaving the bay drains the bar at the same rate and clamps at zero, so from 3 seconds it
		// empties in 3 seconds.
		if(_isParking == false)
		{ParkingTimer = ParkingTimer - Time.deltaTime;
			ParkingBar.fillAmount = ParkingTimer/ 5f;
			if(ParkingTimer <= 0)
			{ParkingTimer = 0;
			}
		}

		// The fail path mirrors completion, with levelFailTimer (1 second) delaying the game-over
		// panels; unlike completion, time is not frozen here.
		if (_isOver == true && levelFailTimer > 0) 
		{
			levelFailTimer = levelFailTimer - Time.deltaTime;
			RccCanvas.GetComponent<Canvas>().enabled = false;
		}
		if (_isOver == true && levelFailTimer <= 0) 
		{	MainPanel.PlayReverse();
			GameOverPanel.PlayForward();
			GameOverRightContainer.PlayForward();
			GameOverLeftContainer.PlayForward();
			Admob.Instance().removeBanner("defaultBanner");
			Admob.Instance().showBannerRelative(AdSize.MediumRectangle, AdPosition.MIDDLE_LEFT ,0, "defaultBanner");
			// Failure tries the networks in a different order: Heyzap, AdMob, Unity Ads, then
			// Vungle. It falls back to StartApp, so adBool is set on the first frame even when no
			// other network is ready.
			if(adBool == false)
			{
				
				if(Heyzap.HZInterstitialAd.IsAvailable ()){
					Heyzap.HZInterstitialAd.Show();
					Heyzap.HZInterstitialAd.Fetch();
					adBool = true;
				}
				else if (Admob.Instance().isInterstitialReady()) 
				{Admob.Instance().showInterstitial();
					Admob.Instance().loadInterstitial();
					adBool = true;
				} 
				else if (UnityEngine.Advertisements.Advertisement.IsReady ()){
					UnityEngine.Advertisements.Advertisement.Show ();
					adBool = true;
				} 
				else if(Vungle.isAdvertAvailable("YOUR_VUNGLE_PLACEMENT_ID"))
				{Vungle.playAd("YOUR_VUNGLE_PLACEMENT_ID");
					Vungle.loadAd("YOUR_VUNGLE_PLACEMENT_ID");
					adBool = true;
				}
				else{
					StartApp.StartAppWrapper.showAd();
					StartApp.StartAppWrapper.loadAd();
					adBool = true;
				}
			}
		}
	}

	/// <summary>
	/// Parking starts at a speed of 2 or less, and it stops when the car leaves the bay at any speed.
	/// </summary>
	void OnTriggerStay(Collider Car)
	{if(Car.tag == "Player")
	{if(PlayerCar.GetComponent<RCC_CarControllerV3>().speed <= 2)
		{_isParking = true;
		}}
	}

	void OnTriggerExit(Collider Car)
	{if(Car.tag == "Player")
		{_isParking = false;
		}
	}
	
	/// <summary>
	/// Shows an interstitial from the first ready network on every call, whatever adBool holds. It
	/// then freezes time and audio and swaps the main panel for the pause panels; Resume reverses
	/// each of these steps and restores the small top banner.
	/// </summary>
	public void Pause()
	{ Admob.Instance().removeBanner("defaultBanner");
		Admob.Instance().showBannerRelative(AdSize.MediumRectangle, AdPosition.MIDDLE_LEFT ,0, "defaultBanner");
			if(Vungle.isAdvertAvailable("YOUR_VUNGLE_PLACEMENT_ID"))
			{Vungle.playAd("YOUR_VUNGLE_PLACEMENT_ID");
				Vungle.loadAd("YOUR_VUNGLE_PLACEMENT_ID");}
				else if (UnityEngine.Advertisements.Advertisement.IsReady ()){
					UnityEngine.Advertisements.Advertisement.Show ();} 
				else if(Heyzap.HZInterstitialAd.IsAvailable ()){
					Heyzap.HZInterstitialAd.Show();
					Heyzap.HZInterstitialAd.Fetch();}
				else if (Admob.Instance().isInterstitialReady()) 
				{Admob.Instance().showInterstitial();
					Admob.Instance().loadInterstitial();} 
		Time.timeScale = 0;
		MainPanel.PlayReverse();
		PauseGamePanel.PlayForward();
		PauseTopContainer.PlayForward();
		PauseRightContainer.PlayForward();
		PauseLeftContainer.PlayForward();
		AudioListener.pause = true;
		RccCanvas.GetComponent<Canvas>().enabled = false;	
	}

	public void Resume()
	{Admob.Instance().removeBanner("defaultBanner");
		Admob.Instance().showBannerRelative(AdSize.Banner, AdPosition.TOP_LEFT ,0, "defaultBanner");
		Time.timeScale = 1;
		MainPanel.PlayForward();
		PauseGamePanel.PlayReverse();
		PauseTopContainer.PlayReverse();
		PauseRightContainer.PlayReverse();
		PauseLeftContainer.PlayReverse();
		AudioListener.pause = false;
		RccCanvas.GetComponent<Canvas>().enabled = true;	
	}

	/// <summary>
	/// Reloads the current scene by build index, and Start then resets the static flags and timers.
	/// </summary>
	public void Restart()
	{Admob.Instance().removeBanner("defaultBanner");
		Admob.Instance().showBannerRelative(AdSize.Banner, AdPosition.TOP_LEFT ,0, "defaultBanner");

		Application.LoadLevel(Application.loadedLevel);
	}
	
	/// <summary>
	/// MainMenu.LevelToLoad is a static field of another class, so its value survives the load of
	/// scene 41.
	/// </summary>
	public void Home()
	{Admob.Instance().removeBanner("defaultBanner");
		MainMenu.LevelToLoad = 0;

		Application.LoadLevel(41);
	}

	/// <summary>
	/// Depends on build order: the next level must sit at the next build index.
	/// </summary>
	public void Next()
	{
		Admob.Instance().removeBanner("defaultBanner");
		Admob.Instance().showBannerRelative(AdSize.Banner, AdPosition.TOP_LEFT ,0, "defaultBanner");
		
		Application.LoadLevel(Application.loadedLevel+1);
	}

	public void Yes()
	{Application.Quit();
	}

	/// <summary>
	/// Reverses only what the Escape handler set.
	/// </summary>
	public void No()
	{Time.timeScale = 1;
		AudioListener.pause = false;
		QuitGamePanel.PlayReverse();
		QuitTopPanel.PlayReverse();
		QuitBottomPanel.PlayReverse();
		RccCanvas.GetComponent<Canvas>().enabled = true;
	}

	/// <summary>
	/// Time stays frozen while settings are open; CloseSettingsButton saves the slider to
	/// VISIBILITY so the next Start reads it.
	/// </summary>
	public void SettingsButton()
	{Time.timeScale = 0;
		Admob.Instance().removeBanner("defaultBanner");
		SettingsPanel.PlayForward();
		RccCanvas.GetComponent<Canvas>().enabled = false;
	}

	public void CloseSettingsButton()
	{Time.timeScale = 1;
		Admob.Instance().showBannerRelative(AdSize.Banner, AdPosition.TOP_LEFT ,0, "defaultBanner");
		PlayerPrefs.SetFloat("VISIBILITY",visibilitySlider.value);
		SettingsPanel.PlayReverse();
		RccCanvas.GetComponent<Canvas>().enabled = true;
	}
	
	public void SkipButton()
	{
	}

	/// <summary>
	/// Both control choices turn off the steering wheel and differ only in the accelerometer flag.
	/// Either one dismisses the panel shown by Start and turns on the car controls and main panel.
	/// </summary>
	public void ButtonControl()
	{RCC_Settings.Instance.useSteeringWheelForSteering = false;
		RCC_Settings.Instance.useAccelerometerForSteering = false;
		ControlsPanel.PlayReverse();
		RccCanvas.GetComponent<Canvas>().enabled = true;	
		MainPanel.PlayForward();
		Admob.Instance().showBannerRelative(AdSize.Banner, AdPosition.TOP_LEFT ,0, "defaultBanner");
	}

	public void TiltControl()
	{RCC_Settings.Instance.useSteeringWheelForSteering = false;
		RCC_Settings.Instance.useAccelerometerForSteering = true;
		ControlsPanel.PlayReverse();
		RccCanvas.GetComponent<Canvas>().enabled = true;	
		MainPanel.PlayForward();
		Admob.Instance().showBannerRelative(AdSize.Banner, AdPosition.TOP_LEFT ,0, "defaultBanner");
		}


}
