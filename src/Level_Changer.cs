/*
 * Runs the gameplay scene's level flow. It reads the selected level from Level_Manager's static
 * state, shows that level's objectives and root object, and counts the level's time limit down
 * each frame. It reacts to the static failure code and completion flag that other scripts set by
 * opening the matching result panel and pausing with Time.timeScale = 0. Panels come from
 * Level_Manager by index (0 help, 2 pause, 3 and 4 fail, 5 complete, 6 rate prompt), so that
 * array's order must match. PlayerPrefs hold the unlocked-level count, the accumulated money
 * score, the rate-prompt counter and the ad-removal purchase, and the button handlers resume,
 * restart, or load the next level or the main menu.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class Level_Changer : MonoBehaviour
{
       /// <summary>
       /// Backing field for instance, filled lazily by a scene search on first access, so it
       /// resolves only while a Level_Changer exists in the loaded scene.
       /// </summary>
       private static Level_Changer _instance;

       public static Level_Changer instance
       {
           get
           {
               if (_instance == null)
               {
                   _instance = GameObject.FindObjectOfType<Level_Changer>();
               }

               return _instance;
           }
       }
      
    /// <summary>
    /// Failure code polled by Update: -1 means none, 0 opens panel 4 and 1 opens panel 3. Any other
    /// value above -1 still stops the music, shows the mask and the ad, but opens no panel. Update
    /// puts it back to -1 after handling, and Awake resets it because statics outlive scene
    /// reloads.
    /// </summary>
    public static int levelfailed=-1;
      
        /// <summary>
        /// Seconds remaining in the current level, rewritten by timeManager on each unpaused frame
        /// and read when the completion score is computed.
        /// </summary>
        public static float time = 0;

     /// <summary>
     /// PlayerPrefs key for the count of completions since the last rate prompt; the prompt appears
     /// once it reaches 2.
     /// </summary>
     public static string rateus = "rateus";
     /// <summary>
     /// PlayerPrefs key that holds "yes" once the review link has been opened, which stops the rate
     /// prompt and its counter.
     /// </summary>
     public static string isRated = "israted";
     /// <summary>
     /// PlayerPrefs key set to 1 after the first OK_run, so the help panel is forced open only once
     /// per install.
     /// </summary>
     public static string firstHelp = "firsthelp";
      
    /// <summary>
    /// Set to true by OnNextCLilck just before the gameplay scene reloads.
    /// </summary>
    public static bool levelslection;
      
    /// <summary>
    /// Set true by other scripts when the level is won. Update checks it even while paused and
    /// clears it only once the rate prompt (panel 6) is not showing.
    /// </summary>
    public static bool LevelComplete = false;
      
    GameObject player;
    GameObject player_UI;
    GameObject player_Camera;
    public GooglePlugin GP;
    /// <summary>
    /// Current level index copied from Level_Manager.levels in Start; the player sees it as level +
    /// 1.
    /// </summary>
    public int level;
    [Space]
    public GameObject[] removeaddbuttons;
    GameObject[] panels;
    Level_Manager level_manager;

    public GameObject Next;

    [Space]
    public Text Obj_Text;
    public Text Level_Name;
    public Text timeText;
    public Text lvlCompText;
    public Text lvlFailText1;
    public Text lvlFailText2;

    public GameObject mask;
    /// <summary>
    /// One root object per level; Start activates only the one whose index equals
    /// Level_Manager.levels.
    /// </summary>
    public GameObject[] Levels;
 
  
    /// <summary>
    /// Resets the static round state first, because statics keep their values across scene loads.
    /// It then pulls player and panel references from a Level_Manager on this same GameObject,
    /// which must exist before any other step here.
    /// </summary>
    void Awake()
    {
           
        levelfailed = -1;
        time = 0;

        level_manager = GetComponent<Level_Manager>();
        player = level_manager.Player;
        player_UI = level_manager.PlayerUI;
        player_Camera = level_manager.PlayerCamera;

        panels = level_manager.panels;
      
        for(int i=0;i<panels.Length;i++)
        {
            panels[0].SetActive(false);
        }

        if(PlayerPrefs.GetInt(rateus,0)==0)
        {
            PlayerPrefs.SetInt(rateus,0);
        }

        if(PlayerPrefs.GetString(isRated,"no")!="yes")
        {
            PlayerPrefs.SetString(isRated,"no");
        }

        // Levels are indexed 0 to 9 and OnNextCLilck caps the index at 9, so the Next button is
        // hidden on the last level.
        if (Level_Manager.levels  >=9)
        {
            Next.SetActive(false);
        }

        // Preloads the end-of-level interstitial so the fail, restart and main-menu paths can show
        // it.
        MoPubAds.loadAd(MoPubAds._interstitialOnGpEndId);
        GoogleAnalyticsV4.getInstance().LogScreen("Gameplay");
    }

    /// <summary>
    /// Subscribing here and unsubscribing in OnDisable keeps the static purchase event from calling
    /// into this object once it is disabled or destroyed.
    /// </summary>
    void OnEnable()
    {
        IAPPlugin.onPurchaseSuccessfullEvent += OnSuccess;
        
      }
      
    void OnDisable()
    {
        IAPPlugin.onPurchaseSuccessfullEvent -= OnSuccess;
    }
      
       /// <summary>
       /// Acts only on the ad-removal product id. It saves the flag at once, removes the banner and
       /// hides the three buttons, which is the same state Start applies on later launches when the
       /// flag is already 1.
       /// </summary>
       public void OnSuccess(string skuid) {
               Debug.Log("In Success GamePlay Bratavel");
               if(skuid == "com.defs.removeads"){
                   Debug.Log("Puchased Gameplay 01");
                   PlayerPrefs.SetInt(MoPubAds._RemoveAdPrefs,  1);
                   PlayerPrefs.Save();
                   
                       MoPubAds.destroyBanner();
                       removeaddbuttons[0].SetActive(false);
                       removeaddbuttons[1].SetActive(false);
                       removeaddbuttons[2].SetActive(false);
        
                   
                   Debug.Log("Puchased Gameplay 02");
               }
           }
      void Start()
    {
        level = Level_Manager.levels;
        print(level);

        Level_Name.text  = (level +1).ToString();

        if(PlayerPrefs.GetInt(MoPubAds._RemoveAdPrefs,0)==1)
        {
            removeaddbuttons[0].SetActive(false);
            removeaddbuttons[1].SetActive(false);
            removeaddbuttons[2].SetActive(false);
        }

       
       
        // Objectives is indexed [level, slot], and GetLength(1) gives the slot count. Empty slots
        // are skipped but numbering follows the slot index, so slots "A", "", "C" show as "1. A"
        // and "3. C".
        for (int i=0 ; i < Level_Manager.Objectives.GetLength(1) ; i++ )
        {
            print(Level_Manager.Objectives[level, i]);
            if (Level_Manager.Objectives[level, i] != string.Empty)
            {
                Obj_Text.text = Obj_Text.text +(i+1).ToString()+ ". " + Level_Manager.Objectives[level, i] + "\n";
            }
        }

        for(int i=0;i<Levels.Length;i++)
        {
            Levels[i].SetActive(i == Level_Manager.levels);
        }

        // A pause or result panel in the previous run may have left timeScale at 0 before the
        // reload, so normal time is restored here.
        Time.timeScale = 1;
      
    }
      

    /// <summary>
    /// Timer, failure handling and the Escape toggle run only while time is flowing, so they stop
    /// once any panel pauses the game. The completion check below runs on every frame regardless.
    /// </summary>
    void Update()
    {
       
        if(Time.timeScale!=0)
        {
            timeManager();
            // The failure code is consumed once and reset below; because the panel also sets
            // timeScale to 0, this block cannot run again until play resumes.
            if(levelfailed >-1)
            {
                print("LevelFailed " + levelfailed);
              
                    mask.SetActive(true);
                // Looks the music object up by name each time, so a GameObject named "Background
                // Music" with an AudioSource must be in the scene.
                GameObject.Find("Background Music").GetComponent<AudioSource>().Stop();
                   if(levelfailed == 0)
                   {
                      panels[4].SetActive(true);
                      lvlFailText2.text = "Score :  0 \n";
                      lvlFailText2.text = lvlFailText2.text + "Total Score : " + PlayerPrefs.GetInt(Level_Manager.money,0).ToString()+"\n";
                      Time.timeScale = 0f;
                   }
                   else if(levelfailed == 1)
                   {
                       panels[3].SetActive(true);
                      lvlFailText1.text = "Score :  0 \n";
                      lvlFailText1.text = lvlFailText1.text + "Total Score : " + PlayerPrefs.GetInt(Level_Manager.money,0).ToString()+"\n";
                      Time.timeScale = 0f;
                   }
                levelfailed = -1;
                Debug.Log("failed");
                MoPubAds.showBanner();
                MoPubAds.showAd(MoPubAds._interstitialOnGpEndId);
                  GoogleAnalyticsV4.getInstance().LogScreen("Level Failed");
            }
              
            // Escape opens the pause panel. Because this block runs only while timeScale is
            // nonzero, the else branch fires only if panel 2 is active while time is still
            // running.
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                if (!panels[2].activeInHierarchy)
                {
                    panels[2].SetActive(true);
                    Time.timeScale = 0f;
                    mask.SetActive(true);
                }
                else
                {
                    panels[2].SetActive(false);
                    Time.timeScale = 1f;
                    mask.SetActive(false);
                }



            }
        }
            

        //////////Level Complete///////////


        if (LevelComplete)
        {
            mask.SetActive(true);
            GameObject.Find("Background Music").GetComponent<AudioSource>().Stop();
           
            // The unlocked count is one more than the highest open index, so it advances only when
            // the highest open level is finished. Finishing index 2 with 3 unlocked stores 4,
            // while replaying an earlier level leaves the count alone.
            if( PlayerPrefs.GetInt(UI_Handler.UnlockedLevels) == level+1)
            {
                PlayerPrefs.SetInt(UI_Handler.UnlockedLevels,level+2);
            }
           
            // With two or more completions counted and no rating yet, the prompt opens and the
            // counter drops to 0. LevelComplete stays true, so this block repeats each frame, and
            // the check below holds back the result dialog until panel 6 is closed.
            if(PlayerPrefs.GetString(isRated,"no")!="yes" && PlayerPrefs.GetInt(rateus)>=2)
            {
                print("RateUS");
                panels[6].gameObject.SetActive(true);
                mask.SetActive(true);

                Time.timeScale = 0f;
                PlayerPrefs.SetInt(rateus,0);
            }
            
            // Runs once per completion, because LevelComplete is cleared on entry.
            if(!panels[6].activeInHierarchy)
            {

                LevelComplete = false;
                print("LevelCompleteDialog");

                if(PlayerPrefs.GetString(isRated,"no")!="yes")
                {
                    PlayerPrefs.SetInt(rateus,PlayerPrefs.GetInt(rateus,0)+1);
                }
               
                
              
                

                // The shown score is the banked amount: with 12.4 s left and a bonus of 50, 1290.
                lvlCompText.text = "Score : " + (Mathf.RoundToInt(time*100) + level_manager.Bonus[Level_Manager.levels ]).ToString()+"\n";
                // The persistent money total accumulates across levels; the Total Score line and
                // the leaderboard submission both read this running sum, not the score for this
                // level alone.
                PlayerPrefs.SetInt(Level_Manager.money,PlayerPrefs.GetInt(Level_Manager.money,0) + Mathf.RoundToInt(time * 100+ level_manager.Bonus[Level_Manager.levels]));
                lvlCompText.text = lvlCompText.text + "Total Score : " + PlayerPrefs.GetInt(Level_Manager.money,0).ToString()+"\n";
                
                GP.SubmitScore(PlayerPrefs.GetInt(Level_Manager.money,0));
                panels[5].gameObject.SetActive(true);
                mask.SetActive(true);

                Time.timeScale = 0f;
            }
        }
    }

    /// <summary>
    /// Works on this object's first ten children directly, independent of the Levels array and
    /// Level_Manager.levels, so at least ten children are required.
    /// </summary>
    public void add_level()
    {
        print(level);
        level++;
        // Wraps after ten levels; all ten children are cleared before the new level is shown.
        if (level >= 10)
            level = 0;
        print(level);
        for (int i = 0; i < 10; i++)
        {
            transform.GetChild(i).gameObject.SetActive(false);
        }
        transform.GetChild(level).gameObject.SetActive(true);
       
    }

    /// <summary>
    /// Remaining time is the level limit minus Time.timeSinceLevelLoad, which counts scaled time so
    /// paused spans are not subtracted. With a 90 s limit and 15.5 s elapsed, time is 74.5, shown
    /// as "1:14". Seconds are not zero-padded, so 65 s shows "1:5".
    /// </summary>
    void timeManager()
    {
        time = level_manager.time[Level_Manager.levels ] - Time.timeSinceLevelLoad;

        int min = (int)Mathf.Floor(time / 60);
        int seconds = (int)time % 60;
        timeText.text = min + ":" + seconds;
    }
    /// <summary>
    /// On the very first call it swaps the given dialog for help panel 0 and keeps the game paused.
    /// Every later call closes the dialog, clears the mask, resumes time and hides the banner.
    /// </summary>
    public void OK_run(GameObject diag)
    {
       
        print("OK");
        if (PlayerPrefs.GetInt(firstHelp, 0) == 0)
        {
            diag.SetActive(false);
            Level_Name.text = (level + 1).ToString();
            panels[0].SetActive(true);
            PlayerPrefs.SetInt(firstHelp, 1);
        }
        else
        {
            diag.SetActive(false);
            mask.SetActive(false);
            Time.timeScale = 1;
            MoPubAds.hideBanner();
        }

    }
    //All Buttons Received argument function
    public void OnPauseClick()
    {
        // Toggles pause panel 2 and also stops or restarts the music, which the Escape path in
        // Update does not do.
        if (!panels[2].activeInHierarchy)
        {
            GameObject.Find("Background Music").GetComponent<AudioSource>().Stop();
            panels[2].SetActive(true);
            Time.timeScale = 0f;
            mask.SetActive(true);
        }
        else
        {
            panels[2].SetActive(false);
            Time.timeScale = 1;
            mask.SetActive(false);
            GameObject.Find("Background Music").GetComponent<AudioSource>().Play();
        }
    }
    /// <summary>
    /// Same toggle pattern as the pause button, applied to help panel 0.
    /// </summary>
    public void OnHelpClick()
    {
        if (!panels[0].activeInHierarchy)
        {
            GameObject.Find("Background Music").GetComponent<AudioSource>().Stop();
            panels[0].SetActive(true);
            Time.timeScale = 0f;
            mask.SetActive(true);
        }
        else
        {
            panels[0].SetActive(false);
            Time.timeScale = 1;
            mask.SetActive(false);
            GameObject.Find("Background Music").GetComponent<AudioSource>().Play();
        }
    }
    /// <summary>
    /// Closes pause unconditionally and resumes, whatever the panel state was.
    /// </summary>
    public void OnResumeClick()
    {
        panels[2].SetActive(false);
        GameObject.Find("Background Music").GetComponent<AudioSource>().Play();
        Time.timeScale =1;
        mask.SetActive(false);

        MoPubAds.hideBanner();
    }
    /// <summary>
    /// LoadScene completes at the end of the frame, so the ad and banner calls after it still run.
    /// The static level index is unchanged, so the same level reloads.
    /// </summary>
    public void OnRestartClick(bool ad)
    {
        SceneManager.LoadScene("Gameplay");
        if (ad)
        {
            Debug.Log("Restart Add");
            MoPubAds.showAd(MoPubAds._interstitialOnGpEndId);
        }
        MoPubAds.hideBanner();
    }
    /// <summary>
    /// Unlike restart, this leaves the banner showing for the menu.
    /// </summary>
    public void OnMainMenuClick(bool ad)
    {
        SceneManager.LoadScene("MainMenu");
        if (ad)
        {
            Debug.Log("MainMenu Add");
            MoPubAds.showAd(MoPubAds._interstitialOnGpEndId);
        }
        MoPubAds.showBanner();
    }
    /// <summary>
    /// Advances the static index, capped at 9, then reloads gameplay so the new scene's Awake and
    /// Start read the new level. At index 9 the same level would reload, but Awake hides Next
    /// there.
    /// </summary>
    public void OnNextCLilck()
    {
        levelslection = true;

               
        if(Level_Manager.levels +1  < 10)
        {
            Level_Manager.levels++;
        }
        SceneManager.LoadScene("Gameplay");
      
    }
    public void OnFeedback_Cick()
    {

    }
    /// <summary>
    /// Recording "yes" stops both the rate prompt and the completion counter for good.
    /// </summary>
    public void OnReview_Cick()
    {
        AGameUtils.rateUsLink();
        PlayerPrefs.SetString(isRated, "yes");
    }

}
