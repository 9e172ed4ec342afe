/*
 * Runs the menu and game-over screen around play: Awake and Start read saved counters and settings
 * through CustomPlayerPrefs and wire the menu buttons, and PlayGame starts a round by moving
 * gameState to INIT. Other scripts drive play through IncrementScore, IncrementMoney and the
 * game-state getter and setter. Once gameState becomes LOSE, Update shakes the screen for a while,
 * then settles the score, record, leaderboards, one randomly drawn offer button and an
 * interstitial before returning to NONE. Every coin reward sets finalMoney and goes through
 * StartIncrementTotalMoney, which saves the new total at once and then counts the label up.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using GoogleMobileAds.Api;
using SmartLocalization;
using UnityEngine.Analytics;
using UnityEngine.Advertisements;

public class GameControllerScript : MonoBehaviour {
	
	/// <summary>
	/// Scales the random vertical offset of ±0.3 used in Update, so the shaking screen moves at
	/// most 0.21 units from originalPos.
	/// </summary>
	const float shakeAmount = 0.7f;
	/// <summary>
	/// Rate at which currentShake counts down per second of frame time; at 1.0 a shake lasts shake
	/// seconds.
	/// </summary>
	const float decreaseFactor = 1.0f;
	
	LanguageManager languageManager;

	public Transform screen;

	public Text scoreText;

	public Text maxScoreTextSmall;
	
	public Text moneyText;

    public Button homeButton;

	public Button startButton;
	public Sprite startButtonReloadSprite;

	public Button continueButton;
	public Text continueText;
	public Text continueMoneyText;

    public Button earnCoinsButton;
    public Text earnCoinsText;

    public Button rateUsButton;
    public Text rateUsText;
    
    public Button giftButton;
	public Text giftText;

	public Button newWhaleButton;
	public Text newWhaleText;

	public Button unlockButton;
	public Text unlockText;
	
	public Text maxScoreText;
	public Text finalScoreText;
	public Text multiplierText;
    public Text multiplierSmallText;

    public GameObject infoBlur;
    public GameObject buttons;
    public Button shopButton;
	public Button whaleButton;
	public Button leaderboardButton;
	public Button twitterButton;
	public Button settingsButton;

	public GameObject settingsButtons;
	public Button soundButton;
	public Button tutorialButton;
	public Button rateButton;
	public Image rateWhaleIcon;
	public Text rateMoneyTextIcon;
	public Button infoButton;
	public Button backSettingsButton;
	public Sprite soundSprite;
	public Sprite noSoundSprite;

	public Sprite blueButtonSprite;
	
	public GanarMonedasScript ganarMonedasScript;
	public PauseScript pauseScript;
	
	/// <summary>
	/// Shared with other scripts through GetGameState and SetGameState; Update acts only on LOSE,
	/// and InitGame sets INIT when a round begins.
	/// </summary>
	GameState gameState;

	/// <summary>
	/// Raw count of IncrementScore steps; the shown and recorded score is this times multiplier,
	/// truncated to an int.
	/// </summary>
	int score;
	int money;
	/// <summary>
	/// Target total for the animated count-up; IncrementTotalMoney raises money by one per tick
	/// until it matches.
	/// </summary>
	int finalMoney;
	float multiplier;
    /// <summary>
    /// Whale number picked by the game-over new whale offer, handed to the Whales scene by the new
    /// whale button.
    /// </summary>
    int newWhaleShop;

    /// <summary>
    /// Length of the game-over shake in seconds; currentShake counts down from it and is reset to
    /// it once the shake ends.
    /// </summary>
    public float shake = 0;
	public float currentShake;
	Vector3 originalPos;

	bool doubleScore;

    public ScoresScripts playerScoresScript;

    public GameObject quickShop;

    public AudioSource menuSound;
    public AudioSource selectSound;
    public AudioSource playSound;
    public AudioSource newRecordSound;

    public Canvas menuCanvas;
    bool focusCanvas;

	//Google ADS
	InterstitialAd interstitial;
	/// <summary>
	/// True on one scene load in four, following the SHOW_ADS counter read in Awake.
	/// </summary>
	bool showAds;
	bool showVideoAds;

    //AppLovin
    bool appLovinReward;
    
    /// <summary>
    /// Network the earn coins button will use; Update's offer draw sets it, and a click resets it
    /// to NONE so one offer plays at most one ad.
    /// </summary>
    enum AdType {
    	NONE, UNITY, VUNGLE, APPLOVIN
    }
	AdType adType;

	public int times;

    /// <summary>
    /// Time scale is set to 1 so the scene runs even if time was frozen when it was loaded.
    /// </summary>
    void Awake(){
        
		//Unpause game
		Time.timeScale = 1;

        Application.targetFrameRate = 600;

		SplashControllerScript.DisableAudioListener();
		
		//Google ADS
		if(CustomPlayerPrefs.GetInt("REMOVE_ADS") == 0){

		    // SHOW_ADS cycles 0, 1, 2, 3, 0 across loads, and the interstitial is only created
		    // when it reads 0; a stored 3 is written back as 0.
		    int showAdsValue = CustomPlayerPrefs.GetInt("SHOW_ADS");
		    if(showAdsValue == 0){
		    	showAds = true;
		    }else{
		    	showAds = false;
		    }

		    if(showAds){
			
		        string adUnitId = "YOUR_ADMOB_INTERSTITIAL_UNIT_ID";

				// Initialize an InterstitialAd.
				interstitial = new InterstitialAd(adUnitId);
				// Create an empty ad request.
				AdRequest request = new AdRequest.Builder().Build();
				// Load the interstitial with the request.
				interstitial.LoadAd(request);

		    }

		    int nextShowAdsValue = showAdsValue + 1;
		    if(showAdsValue == 3){
		    	nextShowAdsValue = 0;
		    }
		    CustomPlayerPrefs.SetInt("SHOW_ADS", nextShowAdsValue);

		}

	    // A value of 0 enables video offers and is left as is; any other value counts up once per
	    // load. After the earn coins button sets it to 1, loads read 1 through 11 and 11 is
	    // written back as 0, so eleven loads pass before offers return.
	    int showVideoAdsValue = CustomPlayerPrefs.GetInt("SHOW_VIDEO_ADS");
	    if(showVideoAdsValue == 0){
	    	showVideoAds = true;
	    }else{
	    	showVideoAds = false;
	    	int nextShowVideoAdsValue = 0;
	    	if(showVideoAdsValue <= 10){
	    		nextShowVideoAdsValue = showVideoAdsValue + 1;
	    	}
	    	CustomPlayerPrefs.SetInt("SHOW_VIDEO_ADS", nextShowVideoAdsValue);
	    }

        // Preloads an AppLovin rewarded ad if none is ready and registers the GameController
        // object as the receiver of its callbacks, which onAppLovinEventReceived handles.
        if(!AppLovin.IsIncentInterstitialReady()){
            AppLovin.LoadRewardedInterstitial();
            AppLovin.SetUnityAdListener("GameController");
        }

	}

	void Start(){

    	languageManager = LanguageManager.Instance;

		currentShake = shake;
        maxScoreTextSmall.gameObject.SetActive(false);
        maxScoreText.gameObject.SetActive(true);
		maxScoreText.text = CustomPlayerPrefs.GetInt("MAX_SCORE").ToString();
		multiplier = CustomPlayerPrefs.GetFloat("MULTIPLIER");
        multiplierText.text = "x"+multiplier.ToString("F1");
        multiplierSmallText.text = "x"+multiplier.ToString("F1");
        homeButton.gameObject.SetActive(false);
		scoreText.gameObject.SetActive(false);
        settingsButtons.SetActive(false);

		// Rest position the shake offsets from and returns to.
		originalPos = screen.localPosition;

		score = 0;
		money = CustomPlayerPrefs.GetInt("MONEY");

	    moneyText.text = money.ToString();

        //Get sound config
        string playerSound = CustomPlayerPrefs.GetString("PLAYER_SOUND");
        // An empty setting means none was saved yet, so sound defaults to on and is stored; a
        // value other than SOUND_ON or SOUND_OFF leaves the sprite and volume untouched.
        if(playerSound == string.Empty){
            CustomPlayerPrefs.SetString("PLAYER_SOUND", "SOUND_ON");
            playerSound = "SOUND_ON";
            soundButton.image.sprite = soundSprite;
        }else{
            if(playerSound.Equals("SOUND_ON")){
                CustomPlayerPrefs.SetString("PLAYER_SOUND", "SOUND_ON");
                soundButton.image.sprite = soundSprite;
            }else if(playerSound.Equals("SOUND_OFF")){
                CustomPlayerPrefs.SetString("PLAYER_SOUND", "SOUND_OFF");
                soundButton.image.sprite = noSoundSprite;
				AudioListener.volume = 0;
            }
        }
        
        // Each button that leaves the scene destroys the loaded interstitial first, so the native
        // ad is released before the scene changes.
        homeButton.GetComponent<Button>().onClick.AddListener(() => {
            if(interstitial != null){
                interstitial.Destroy();
            }
            SceneManager.LoadScene("Game");
        });
		
	    startButton.GetComponent<Button>().onClick.AddListener(() => {

			newRecordSound.Stop();
			
	        // The start button's sprite marks whether a round was played here. PlayGame switches
	        // it to the reload sprite, so later presses reload the scene with NEW_GAME_PLAY, and
	        // Start then begins play at once instead of showing the menu.
	        if(startButton.GetComponent<Image>().sprite.name.Equals(startButtonReloadSprite.name)) {
                
                //Select random whale
                if(CustomPlayerPrefs.GetInt("WHALE_RANDOM") == 1){
                    string selectedWhales = CustomPlayerPrefs.GetString("WHALES");
                    // WHALES holds comma-separated whale numbers; one is drawn at random, and an
                    // entry that fails to parse leaves whaleNum at 0.
                    string[] selectedWhalesArray = selectedWhales.Split(',');
                    int whaleNum = 0;
                    int.TryParse(selectedWhalesArray[UnityEngine.Random.Range(0, selectedWhalesArray.Length)], out whaleNum);
                    CustomPlayerPrefs.SetInt("WHALE_SELECTED", whaleNum);
                }

                CustomPlayerPrefs.SetString("NEW_GAME", "NEW_GAME_PLAY");
                if(interstitial != null){
                    interstitial.Destroy();
                }
                SceneManager.LoadScene("Game");
        	}else{
	            PlayGame(false);
			}
	    });

		//Continue game
        continueText.text = languageManager.GetTextValue("continue");
        continueButton.GetComponent<Button>().onClick.AddListener(() => {
            
            newRecordSound.Stop();
            
        	// The price is parsed back from the text GetContinueMoney wrote, so unparseable text
        	// gives 0, and money is reread from storage before the check.
        	int continueMoney = 0;
        	int.TryParse(continueMoneyText.text, out continueMoney);

            money = CustomPlayerPrefs.GetInt("MONEY");

            // Without enough coins the quick shop opens and play does not resume.
            if(money >= continueMoney){

                quickShop.SetActive(false);
                
                money = money - continueMoney;
                moneyText.text = money.ToString();
                CustomPlayerPrefs.SetInt("MONEY", money);

                PlayGame(true);
            }else{
                quickShop.SetActive(true);
            }
        });

        //////////////////////////////////////////

        earnCoinsButton.GetComponent<Button>().onClick.AddListener(() => {

        	// Restarts the SHOW_VIDEO_ADS countdown that Awake advances, so no video offer appears
        	// on the next eleven loads.
        	CustomPlayerPrefs.SetInt("SHOW_VIDEO_ADS", 1);
			startButton.Select();

	        // adType is cleared before each ad is shown, so further presses do nothing until the
	        // next game over assigns a network again.
	        switch(adType) {
	            case AdType.UNITY:
	                adType = AdType.NONE;
	                ShowOptions options = new ShowOptions();
	                options.resultCallback = HandleShowResult;
	                Advertisement.Show("rewardedVideo", options);
	            break; 
	            case AdType.APPLOVIN:
	                adType = AdType.NONE;
	                AppLovin.ShowRewardedInterstitial();
	            break;
	            case AdType.VUNGLE:
	                adType = AdType.NONE;
	                Vungle.onAdFinishedEvent += onAdFinishedEvent;                
	                Vungle.playAd();
	            break; 
	            default:
	    		break;
			}
        });

        //////////////////////////////////////////

        rateUsText.text = languageManager.GetTextValue("rateus");
        rateUsButton.GetComponent<Button>().onClick.AddListener(() => {

            Application.OpenURL("market://details?id=com.lanmedex.SpeedyWhales");
            
            // RateUs runs by name two seconds later and grants the rating reward only once per app
            // version.
            Invoke("RateUs", 2f);	        
        });

        ////////////////////////////////////////

        giftButton.GetComponent<Button>().onClick.AddListener(() => {

	        // The gift adds 50 coins, and the next gift time, now plus 8 hours, is stored field by
	        // field for Update's gift offer to rebuild.
	        finalMoney = money + 50;
	        StartIncrementTotalMoney();

	        giftButton.GetComponent<Image>().sprite = blueButtonSprite;
	        giftButton.GetComponent<Animator>().SetBool("gift", false);
	        giftText.text = languageManager.GetTextValue("nextgif");
	        giftButton.enabled = false;

	        DateTime dateTime = DateTime.Now;
	        dateTime = dateTime.AddHours(8);

	        CustomPlayerPrefs.SetInt("GIFT_YEAR", dateTime.Year);
	        CustomPlayerPrefs.SetInt("GIFT_MONTH", dateTime.Month);
	        CustomPlayerPrefs.SetInt("GIFT_DAY", dateTime.Day);
        	CustomPlayerPrefs.SetInt("GIFT_HOUR", dateTime.Hour);
        	CustomPlayerPrefs.SetInt("GIFT_MINUTES", dateTime.Minute);

			startButton.Select();
			
			// 28800 seconds is 8 hours, matching the gift cooldown; notification id 1 is the one
			// Update cancels once a gift is ready again.
			int timeSeconds = 28800;
			LocalNotification.SendRepeatingNotification(1, timeSeconds, timeSeconds, "Speedy Whales", languageManager.GetTextValue("notification"), new Color32(0, 0, 0, 0), true, true, true, "notify_icon_big");
        });

        ////////////////////////////////////////

        newWhaleText.text = languageManager.GetTextValue("newwhale");
        newWhaleButton.GetComponent<Button>().onClick.AddListener(() => {
            if(interstitial != null){
                interstitial.Destroy();
            }
            // The picked whale goes through plain PlayerPrefs under NEW_WHALE_BUTTON, which Start
            // sets back to 0 on every load of this scene.
            PlayerPrefs.SetInt("NEW_WHALE_BUTTON", newWhaleShop);
            SceneManager.LoadScene("Whales");
        });

	    //Shop menu
        shopButton.GetComponent<Button>().onClick.AddListener(() => {
            if(interstitial != null){
                interstitial.Destroy();
            }
            SceneManager.LoadScene("Shop");
	    });

	    //Whale menu
        whaleButton.GetComponent<Button>().onClick.AddListener(() => {
            if(interstitial != null){
                interstitial.Destroy();
            }
            SceneManager.LoadScene("Whales");
	    });

	    //Leaderboard
        leaderboardButton.GetComponent<Button>().onClick.AddListener(() => {
            playSound.Play();
			GooglePlayServicesUtil.ShowLeaderboard();
	    });

	    //Twitter
        twitterButton.GetComponent<Button>().onClick.AddListener(() => {
            playSound.Play();
            // The screen can only be read once the frame is drawn, so the shot waits for its end.
            StartCoroutine(Share());
            // Copies the whole screen into a texture and saves it as a PNG under
            // persistentDataPath. It then builds the post text from two localized parts around the
            // best score and passes the image path and text to an Android plugin through JNI.
            IEnumerator Share() {
            yield return new WaitForEndOfFrame();
            Texture2D myScreenshot = new Texture2D(Screen.width, Screen.height);
            myScreenshot.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
            myScreenshot.Apply();
            byte[] inputAsPNG = myScreenshot.EncodeToPNG();
            System.IO.File.WriteAllBytes(Application.persistentDataPath+"/TwitterImage.png", inputAsPNG);

            string imgPath = Application.persistentDataPath+"/TwitterImage.png";
            string linkInGooglePlay = string.Empty;

            int maxScore = CustomPlayerPrefs.GetInt("MAX_SCORE");
            linkInGooglePlay = "Android https://play.google.com/store/apps/details?id=com.lanmedex.SpeedyWhales";

            string strMsgToPost = languageManager.GetTextValue("twittershare1") + maxScore + languageManager.GetTextValue("twittershare2") + linkInGooglePlay;

            AndroidJavaObject currentActivity = null;
			AndroidJavaObject FB_TWInstance = null;
            
			if (currentActivity == null) {
				using (var playerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
				{
					currentActivity = playerClass.GetStatic<AndroidJavaObject>("currentActivity");
				}
			}
			using (var pluginClass = new AndroidJavaClass("com.lanmedex.fb_twitter.FB_Twitter"))
			{
				if (pluginClass != null)
				{
					FB_TWInstance = pluginClass.CallStatic<AndroidJavaObject>("instance");
					FB_TWInstance.Call("setContext", currentActivity);
					FB_TWInstance.Call("PostImageOnTwitter", imgPath, strMsgToPost);
				}
			}
            }
	    });

	    //Settings
        settingsButton.GetComponent<Button>().onClick.AddListener(() => {
            selectSound.Play();
        	buttons.SetActive(false);
        	settingsButtons.SetActive(true);
            // The AudioSource is off while Select runs, so selecting the button from code plays
            // only selectSound.
            tutorialButton.GetComponent<AudioSource>().enabled = false;
        	tutorialButton.Select();
            tutorialButton.GetComponent<AudioSource>().enabled = true;
	    });

	    //Sound
        soundButton.GetComponent<Button>().onClick.AddListener(() => {
			// playerSound is Start's local captured by this lambda, so each click toggles from the
			// value left by the previous click.
			if(playerSound.Equals("SOUND_ON")){
				playerSound = "SOUND_OFF";
                soundButton.image.sprite = noSoundSprite;
				AudioListener.volume = 0;
			}else if(playerSound.Equals("SOUND_OFF")){
				playerSound = "SOUND_ON";
                soundButton.image.sprite = soundSprite;
				AudioListener.volume = 1;
			}
			
            CustomPlayerPrefs.SetString("PLAYER_SOUND", playerSound);

            playSound.Play();
		});

	    //Tutorial
        tutorialButton.GetComponent<Button>().onClick.AddListener(() => {
        	CustomPlayerPrefs.SetInt("TUTORIAL", 1);
        	CustomPlayerPrefs.SetString("NEW_GAME", "NEW_GAME_PLAY");
            if(interstitial != null){
                interstitial.Destroy();
            }
            SceneManager.LoadScene("Game");
	    });

	    //Rate us
	    rateButton.GetComponent<Button>().onClick.AddListener(() => {
            playSound.Play();
            Application.OpenURL("market://details?id=com.lanmedex.SpeedyWhales");
	    });

	    infoButton.GetComponent<Button>().onClick.AddListener(() => {
            infoBlur.GetComponent<InfoBlurControllerScript>().Show();
	    });

	    backSettingsButton.GetComponent<Button>().onClick.AddListener(() => {
            selectSound.Play();
	    	settingsButtons.SetActive(false);
	    	buttons.SetActive(true);
            shopButton.GetComponent<AudioSource>().enabled = false;
        	shopButton.Select();
            shopButton.GetComponent<AudioSource>().enabled = true;
	    });

	    //Unlock batch
	    unlockText.text = languageManager.GetTextValue("unlock");
	    unlockButton.GetComponent<Button>().onClick.AddListener(() => {
            // Clearing BATCH_UNLOCK keeps Start from offering this unlock again; the gold and
            // no-ads rewards come from SplashControllerScript's static fields.
            CustomPlayerPrefs.SetInt("BATCH_UNLOCK", 0);
		    finalScoreText.GetComponent<Animator>().enabled = false;
            finalScoreText.text = languageManager.GetTextValue("thanksplay");
            newRecordSound.Stop();
            selectSound.Play();
            unlockButton.gameObject.SetActive(false);
        	int batchGold = SplashControllerScript.batchGold;
        	bool batchNoAds = SplashControllerScript.batchNoAds;
            if(batchGold > 0){
				finalMoney = money + batchGold;
	            StartIncrementTotalMoney();
            }
            if(batchNoAds){
            	CustomPlayerPrefs.SetInt("REMOVE_ADS", 1);
            }
	    });

		// No round runs until PlayGame leads to InitGame.
		gameState = GameState.NONE;

		// A reload asked for by the start or tutorial button begins play at once, and the flag is
		// flipped so a later plain load shows the menu.
		if(CustomPlayerPrefs.GetString("NEW_GAME").Equals("NEW_GAME_PLAY")) {
			CustomPlayerPrefs.SetString("NEW_GAME", "NEW_GAME_STOP");
            PlayGame(false);
	    }else{
            menuSound.Play();
	    }

         //Init values for new whale button
         PlayerPrefs.SetInt("NEW_WHALE_BUTTON", 0);

        //Check batch event
        bool tutorialMode = CustomPlayerPrefs.GetInt("TUTORIAL") == 1;
        // The unlock offer is skipped in tutorial mode; its text joins the gold message and the
        // no-ads message, and it only shows if at least one applies.
        bool batchUnlock = CustomPlayerPrefs.GetInt("BATCH_UNLOCK") == 1;
        if(!tutorialMode && batchUnlock){
            int batchGold = SplashControllerScript.batchGold;
            bool batchNoAds = SplashControllerScript.batchNoAds;
            bool show = false;
            string text = string.Empty;
            if(batchGold > 0){
                text = text + languageManager.GetTextValue("batchevent1") + batchGold.ToString().Trim() + languageManager.GetTextValue("batchevent2");
                show = true;
            }
            if(batchNoAds){
                text = text + languageManager.GetTextValue("batchevent3");
                show = true;
            }
            if(show){
                newRecordSound.Play();
                finalScoreText.text = text;
                finalScoreText.GetComponent<Animator>().enabled = true;
                finalScoreText.gameObject.SetActive(true);
                unlockButton.gameObject.SetActive(true);
                unlockButton.GetComponent<Animator>().SetBool("gift", true);
            }
        }
	}
	
	/// <summary>
	/// Works only in the LOSE state, in two phases: frames shake the screen while currentShake is
	/// above 0, then one frame settles the game over and sets gameState to NONE so that block runs
	/// once.
	/// </summary>
	void Update () {
		
		if(gameState == GameState.LOSE){
			
            screen.GetComponent<Animator>().enabled = false;

			if(currentShake > 0){
				// Example: a draw of 0.3 times 0.7 puts the screen 0.21 above originalPos; each
				// frame draws a new offset.
				screen.localPosition = originalPos + new Vector3(0, UnityEngine.Random.Range(-0.3f, 0.3f), 0) * shakeAmount;
				currentShake -= Time.deltaTime * decreaseFactor;

			}else{  

				currentShake = shake;
				screen.localPosition = originalPos;

                // Example: a raw score of 37 with multiplier 1.5 gives 55.5, stored and shown as
                // 55.
                float totalScore = score * multiplier;
                int scoreInt = (int) totalScore;
				// Only a strictly higher score counts as a record; equalling the best shows the
				// plain score text.
				if(scoreInt > CustomPlayerPrefs.GetInt("MAX_SCORE")){
					CustomPlayerPrefs.SetInt("MAX_SCORE", scoreInt);
		        	finalScoreText.GetComponent<Animator>().enabled = true;
					finalScoreText.text = languageManager.GetTextValue("newrecord") + scoreInt + "!";
                    newRecordSound.Play();
				}else{
		        	finalScoreText.GetComponent<Animator>().enabled = false;
					finalScoreText.text = languageManager.GetTextValue("score") + scoreInt;
				}

                // The home button is shown only while its Button component is enabled.
                if(homeButton.enabled){
                    homeButton.gameObject.SetActive(true);
                }else{
				    homeButton.gameObject.SetActive(false);
                }
                pauseScript.Hide();

                maxScoreTextSmall.gameObject.SetActive(false);
                maxScoreText.gameObject.SetActive(true);
	        	maxScoreText.text = CustomPlayerPrefs.GetInt("MAX_SCORE").ToString();

				scoreText.gameObject.SetActive(false);
		        finalScoreText.gameObject.SetActive(true);
				settingsButton.Select();
				startButton.gameObject.SetActive(true);
				startButton.Select();
                buttons.SetActive(true);
				multiplierText.transform.parent.gameObject.SetActive(true);
                multiplierSmallText.transform.parent.gameObject.SetActive(false);

				//Max crashes
        		int maxCrashes = CustomPlayerPrefs.GetInt("MAX_CRASHES");
				maxCrashes++;
				CustomPlayerPrefs.SetInt("MAX_CRASHES", maxCrashes);
				
				//Max score
        		int maxScore = CustomPlayerPrefs.GetInt("MAX_SCORE");

#region Google Play
				if(Application.platform == RuntimePlatform.Android){
					GooglePlayServicesUtil.SetScore(maxScore, maxCrashes);

					// The thresholds add up: a score of 260 unlocks the white, bronze and silver
					// achievements in one game over.
					if(scoreInt >= 50){
						GooglePlayServicesUtil.SetAchievements(Constants.ANDROID_ACHIEVEMENT_WHITE, 100.0f);//Win 50 points
					}
					if(scoreInt >= 100){
						GooglePlayServicesUtil.SetAchievements(Constants.ANDROID_ACHIEVEMENT_BRONZE, 100.0f);//Win 100 points
					}
					if(scoreInt >= 250){
						GooglePlayServicesUtil.SetAchievements(Constants.ANDROID_ACHIEVEMENT_SILVER, 100.0f);//Win 250 points
					}
					if(scoreInt >= 500){
						GooglePlayServicesUtil.SetAchievements(Constants.ANDROID_ACHIEVEMENT_GOLD, 100.0f);//Win 500 points
					}
					if(scoreInt >= 1000){
						GooglePlayServicesUtil.SetAchievements(Constants.ANDROID_ACHIEVEMENT_PLATINUM, 100.0f);//Win 1000 points
					}
				}
#endregion
#region Game Center
				if(Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.tvOS){
					AppleStoreUtil.SetScore(maxScore, maxCrashes);

					if(scoreInt >= 50){
						AppleStoreUtil.SetAchievements(Constants.IOS_ACHIEVEMENT_WHITE, 100.0f);//Win 50 points
					}
					if(scoreInt >= 100){
						AppleStoreUtil.SetAchievements(Constants.IOS_ACHIEVEMENT_BRONZE, 100.0f);//Win 100 points
					}
					if(scoreInt >= 250){
						AppleStoreUtil.SetAchievements(Constants.IOS_ACHIEVEMENT_SILVER, 100.0f);//Win 250 points
					}
					if(scoreInt >= 500){
						AppleStoreUtil.SetAchievements(Constants.IOS_ACHIEVEMENT_GOLD, 100.0f);//Win 500 points
					}
					if(scoreInt >= 1000){
						AppleStoreUtil.SetAchievements(Constants.IOS_ACHIEVEMENT_PLATINUM, 100.0f);//Win 1000 points
					}
				}
#endregion

				//Random
				int random = UnityEngine.Random.Range(0, 9);
				switch(random) {
					case 0: case 1: case 2://Continue
						GetContinueMoney();
					break; 
					case 3://Earn coins
						// Video offers need showVideoAds from Awake; Unity Ads is preferred, then
						// AppLovin, and with neither ready no button appears.
						if(showVideoAds){
							earnCoinsText.text = languageManager.GetTextValue("earncoins");
							earnCoinsButton.enabled = true;

                   			if (Advertisement.IsReady("rewardedVideo")){
					            adType = AdType.UNITY;
								earnCoinsButton.gameObject.SetActive(true);
								earnCoinsButton.GetComponent<Animator>().SetBool("gift", true);
                   			}else if(AppLovin.IsIncentInterstitialReady()){
					            adType = AdType.APPLOVIN;
								earnCoinsButton.gameObject.SetActive(true);
								earnCoinsButton.GetComponent<Animator>().SetBool("gift", true);
							}else{
							}
				        }
					break;
					case 4://Rate us
				        // Hidden on tvOS, and once rated for this build, since the key includes
				        // Application.version.
				        if(Application.platform != RuntimePlatform.tvOS && CustomPlayerPrefs.GetInt("RATE" + Application.version) != 1){
							rateMoneyTextIcon.gameObject.SetActive(true);
			                rateUsButton.gameObject.SetActive(true);
					        rateUsButton.GetComponent<Animator>().SetBool("gift", true);
				        }
					break;
					case 5://Gif
				        int giftYear = CustomPlayerPrefs.GetInt("GIFT_YEAR");
			        	int giftMonth = CustomPlayerPrefs.GetInt("GIFT_MONTH");
			        	int giftDay = CustomPlayerPrefs.GetInt("GIFT_DAY");
			        	int giftHour = CustomPlayerPrefs.GetInt("GIFT_HOUR");
			        	int giftMinutes = CustomPlayerPrefs.GetInt("GIFT_MINUTES");

				        // A stored day of 0 means no gift time was saved, since a real day is at
				        // least 1, so the gift is available at once.
				        if(giftDay == 0){
			            	giftText.text = languageManager.GetTextValue("getfreegift");
			                giftButton.gameObject.SetActive(true);
			                giftButton.GetComponent<Animator>().SetBool("gift", true);
				        }else{
				        	DateTime dateTimeNow = DateTime.Now;
				        	DateTime dateTimeGift = new DateTime(giftYear, giftMonth, giftDay, giftHour, giftMinutes, 0);

				        	int comparison = DateTime.Compare(dateTimeNow, dateTimeGift);
				        	if(comparison >= 0){
				            	giftText.text = languageManager.GetTextValue("getfreegift");
				                giftButton.gameObject.SetActive(true);
				                giftButton.GetComponent<Animator>().SetBool("gift", true);
				                LocalNotification.CancelNotification(1);
				        	}else{
					        	// Hours and Minutes are parts of the remaining span, not totals;
					        	// with at most 8 hours left, 3h 25m 40s shows as 3H:25M.
					        	int numberOfHours = dateTimeGift.Subtract(dateTimeNow).Hours;
					        	int numberOfMinutes = dateTimeGift.Subtract(dateTimeNow).Minutes;
				                giftButton.gameObject.SetActive(true);
					            giftButton.GetComponent<Image>().sprite = blueButtonSprite;
			            		giftText.text = languageManager.GetTextValue("giftin") + numberOfHours + "H:" + numberOfMinutes + "M";
        						giftButton.enabled = false;
				        	}
				        }
					break;
					case 6://New whale
						bool show = false;
        		        String selectedWhales = CustomPlayerPrefs.GetString("WHALES");
			            String[] selectedWhalesArray = selectedWhales.Split(','); 
						List<string> availableWhales = new List<string>(selectedWhalesArray);
						List<int> newWhales = new List<int>();
						// Whale numbers 1 to 9 missing from WHALES are candidates. They are
						// checked in rising order against price tiers, and the first one the
						// player can afford is offered. With 250 coins and whales 3 and 5 missing,
						// whale 3 at 200 is offered.
						for(int i = 1; i <= 9; i++){
							if(!availableWhales.Contains(i.ToString())){
								newWhales.Add(i);
							}
    				    }

						foreach(int newWhale in newWhales){
						    switch(newWhale) {
				            case 1: case 2://100
								show = money >= 100;
						    break; 
				            case 3://200
								show = money >= 200;
						    break; 
							case 4: case 5: case 6: case 7: case 8://300
								show = money >= 300;
						    break; 
							case 9://400
								show = money >= 400;
						    break; 
							}
							if(show){
								newWhaleShop = newWhale;
								newWhaleButton.gameObject.SetActive(true);
								newWhaleButton.GetComponent<Animator>().SetBool("gift", true);
								break;
							}
						}
					break; 
						default:
					break;
				}

                // Turns the screen animator back on after it was disabled for the shake.
                screen.GetComponent<Animator>().enabled = true;

                gameState = GameState.NONE;
                
                //Info event
                if(CustomPlayerPrefs.GetInt("REMOVE_ADS") == 0 && showAds && interstitial.IsLoaded()) {
                    interstitial.Show();
			    }

	            // Game-over analytics event with the final score, coin total and game-over count.
	            Dictionary<string, object> eventData = new Dictionary<string, object>();
	            eventData.Add("points", scoreInt);
	            eventData.Add("coins", money);
	            eventData.Add("cashes", maxCrashes);
	            Analytics.CustomEvent("GameOver", eventData);
			}
		
		}
		
	}

	/// <summary>
	/// The per-version RATE key makes the 50-coin reward one-time per build even if the rate button
	/// is pressed again.
	/// </summary>
	void RateUs(){
        if(CustomPlayerPrefs.GetInt("RATE" + Application.version) != 1){
            CustomPlayerPrefs.SetInt("RATE" + Application.version, 1);
            rateUsButton.GetComponent<Image>().sprite = blueButtonSprite;
            rateUsButton.GetComponent<Animator>().SetBool("gift", false);
            rateUsText.text = languageManager.GetTextValue("thanks");
            rateUsButton.enabled = false;
            startButton.Select();
            
            finalMoney = money + 50;
            StartIncrementTotalMoney();
        }
	}

	/// <summary>
	/// The continue price keeps the shown score's first digit and replaces every other digit with
	/// 0, so "347" costs 300. Raw scores below 10 get no continue offer.
	/// </summary>
	void GetContinueMoney(){
		if(score < 10){
			return;
		}
        char firstChar = scoreText.text[0];
		string continueMoney = string.Empty + firstChar;
		for(int i=1; i < scoreText.text.Length; i++){
			continueMoney = continueMoney + "0";
		}
		continueMoneyText.text = continueMoney;
		continueButton.gameObject.SetActive(true);
        continueButton.GetComponent<Animator>().SetBool("gift", true);
	}

    /// <summary>
    /// Hides the menu, marks the start button for reload and resets the score unless continuing,
    /// then begins play. In tutorial mode the score and money display stays hidden, menu music
    /// plays and InitGame waits 1.5 seconds; otherwise the pause control shows and play starts at
    /// once.
    /// </summary>
    void PlayGame(bool continueGame){
        playSound.Play();

		finalScoreText.gameObject.SetActive(false);
        maxScoreText.gameObject.SetActive(false);
        maxScoreTextSmall.gameObject.SetActive(true);
        maxScoreTextSmall.text = maxScoreText.text;
        scoreText.gameObject.SetActive(true);
        startButton.gameObject.SetActive(false);
        startButton.GetComponent<Image>().sprite = startButtonReloadSprite;
		buttons.SetActive(false);
        homeButton.gameObject.SetActive(false);
        settingsButtons.SetActive(false);
        continueButton.gameObject.SetActive(false);
        earnCoinsButton.gameObject.SetActive(false);
        rateUsButton.gameObject.SetActive(false);
        giftButton.gameObject.SetActive(false);
        newWhaleButton.gameObject.SetActive(false);
        unlockButton.gameObject.SetActive(false);

        if(!continueGame){
            score = 0;
		    scoreText.text = score.ToString();
        }

		money = CustomPlayerPrefs.GetInt("MONEY");
	    moneyText.text = money.ToString();

		bool tutorialMode = CustomPlayerPrefs.GetInt("TUTORIAL") == 1;

		if(tutorialMode){
			scoreText.gameObject.SetActive(false);
        	multiplierText.transform.parent.gameObject.SetActive(false);
            multiplierSmallText.transform.parent.gameObject.SetActive(false);
            maxScoreTextSmall.gameObject.SetActive(false);
            moneyText.gameObject.SetActive(false);
			pauseScript.Hide();
			menuSound.Play();
			Invoke("InitGame", 1.5f);
		}else{
            multiplierText.transform.parent.gameObject.SetActive(false);
            multiplierSmallText.transform.parent.gameObject.SetActive(true);
			pauseScript.Show();
			InitGame();
		}
    }

	/// <summary>
	/// Setting INIT is what starts the round for scripts that read GetGameState; the menu music
	/// stops a second later.
	/// </summary>
	void InitGame(){
		gameState = GameState.INIT;
		Invoke("InitGameSound", 1f);
	}

	/// <summary>
	/// Tutorial rounds keep the menu music playing.
	/// </summary>
	void InitGameSound(){
	    if(CustomPlayerPrefs.GetInt("TUTORIAL") != 1){
			menuSound.Stop();
  		}
	}

	public GameState GetGameState(){
		return gameState;
	}

	public void SetGameState(GameState state){
		gameState = state;
	}

	public int GetScore(){
		return score;
	}

	/// <summary>
	/// With doubleScore on, each call adds 2; raw score 10 becomes 12 and shows 18 at multiplier
	/// 1.5. The shown value is parsed back to an int and passed to playerScoresScript.
	/// </summary>
	public void IncrementScore(){
		score++;
		if(doubleScore){
			score++;
		}

        float totalScore = score * multiplier;
        scoreText.text = ((int) totalScore).ToString();
		
		int scoreInt = 0;
		int.TryParse(scoreText.text, out scoreInt);
		playerScoresScript.SetScore(scoreInt);
	}

    /// <summary>
    /// Each coin is saved as soon as it is collected.
    /// </summary>
    public void IncrementMoney(){
        money++;
        moneyText.text = money.ToString();
        
		CustomPlayerPrefs.SetInt("MONEY", money);
    }

    /// <summary>
    /// The final total is saved before the count-up, so the reward is kept even if the scene closes
    /// mid-animation. Ticks start after 0.2 seconds and repeat every 0.01 seconds, adding one coin
    /// each.
    /// </summary>
    void StartIncrementTotalMoney(){
        CustomPlayerPrefs.SetInt("MONEY", finalMoney);
        InvokeRepeating("IncrementTotalMoney",.2f, .01f);
        ganarMonedasScript.StartAnimation();
    }

    /// <summary>
    /// Once money reaches finalMoney, the coin animation and the repeating invoke both stop.
    /// </summary>
    void IncrementTotalMoney(){
        if(finalMoney > money){
            money++;
            moneyText.text = money.ToString();
        }else{
            ganarMonedasScript.StopAnimation();
            CancelInvoke("IncrementTotalMoney");
        }
    }

	public void SetDoubleScore(bool doubleScore){
		this.doubleScore = doubleScore;
	}

    /// <summary>
    /// Only a finished Unity Ads video pays; a skipped or failed one just hides the button.
    /// </summary>
    private void HandleShowResult (ShowResult result) {
        switch (result) {
        case ShowResult.Finished:
			VideoReward();
            break;
        case ShowResult.Skipped:
			earnCoinsButton.gameObject.SetActive(false);
            break;
        case ShowResult.Failed:
			earnCoinsButton.gameObject.SetActive(false);
            break;
        }
    }

    /// <summary>
    /// Approval and hiding arrive as separate AppLovin events, so approval sets a flag, and the
    /// reward is paid on hide only if the flag is set. The flag is then cleared, so one approval
    /// pays once.
    /// </summary>
    void onAppLovinEventReceived(string ev) { 
        if(ev.Contains("REWARDAPPROVEDINFO")){
            appLovinReward = true;
        }else if(ev.Contains("LOADEDREWARDED")){
        }else if(ev.Contains("LOADREWARDEDFAILED")){
			earnCoinsButton.gameObject.SetActive(false);
        }else if(ev.Contains("HIDDENREWARDED") && appLovinReward){
            VideoReward();
            appLovinReward = false;
        }
    }

    /// <summary>
    /// A completed Vungle view pays the reward; anything else hides the button.
    /// </summary>
    void onAdFinishedEvent(AdFinishedEventArgs args) {
        if(args.IsCompletedView) {
			VideoReward();
        }else{
			earnCoinsButton.gameObject.SetActive(false);
        }
    }
    
    /// <summary>
    /// Grants 10 coins and locks the button, leaving it showing the amount earned.
    /// </summary>
    void VideoReward(){
        earnCoinsButton.GetComponent<Image>().sprite = blueButtonSprite;
        earnCoinsButton.GetComponent<Animator>().SetBool("gift", false);
        earnCoinsText.text = "+10 " + languageManager.GetTextValue("coins");
        earnCoinsButton.enabled = false;

        finalMoney = money + 10;
        StartIncrementTotalMoney();
    }
    
    /// <summary>
    /// Unsubscribes from the static Vungle event so it no longer calls into this disabled
    /// controller.
    /// </summary>
    void OnDisable() {
        Vungle.onAdFinishedEvent -= onAdFinishedEvent;
    }
}
