/*
 * Runs the main menu. It switches the panels in UI (0 is the main menu, 1 is level select),
 * handles banner and interstitial ads, keeps progress in PlayerPrefs and listens for purchase
 * events. Start sets up the money and unlocked-level keys. Update signs in once per session and
 * handles the Escape key. Onlevel_click stores the chosen level in Level_Manager.levels, and
 * Onlevel_select checks it against the unlocked count before loading the Gameplay scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UI_Handler : MonoBehaviour
{
    public GameObject[] UI;
    public Button[] LevelDefault;
    public GameObject[] Cars;
    /// <summary>
    /// PlayerPrefs key shared with LockHandler and RewardedVideoManager. Its value is the number of
    /// unlocked levels, so every level index below it can be played.
    /// </summary>
    public static string UnlockedLevels = "unlockedlevel";
    public static string[] UnlockedCars = { "c1", "c2", "c3" };
    public GameObject exitDialog;
    public GameObject mask;
    public GameObject loadingImage;
    public GameObject lockPanel;
    public GameObject weaponlockPanel;
    /// <summary>
    /// Static, so it survives scene reloads and the sign-in in Update runs only the first time the
    /// menu updates in a session.
    /// </summary>
    public static bool firstTime = true;
    public GameObject Removeaddbutton;
    private int last_level;
    private bool play;
    public GooglePlugin GP;

    void Awake()
    {
		MoPubAds.initBanner (MoPubAds._bannerAdUnitId, MoPubAdPosition.TopLeft);
		MoPubAds.loadAd (MoPubAds._interstitialOnStartId);

    }



    /// <summary>
    /// Paired with the unsubscribe in OnDisable, so a disabled or destroyed menu no longer receives
    /// purchase callbacks.
    /// </summary>
    void OnEnable()
    {
        IAPPlugin.onPurchaseSuccessfullEvent += OnSuccess;
    }

    void OnDisable()
    {
        IAPPlugin.onPurchaseSuccessfullEvent -= OnSuccess;
    }

    public void OnSuccess(string skuid)
    {
        Debug.Log("In Success Alex");
        // Only this product id removes ads. The flag is saved right away so that Start hides the
        // button on later launches.
        if (skuid == "com.defs.removeads")
        {
            Debug.Log("Puchased Called 01");
			PlayerPrefs.SetInt (MoPubAds._RemoveAdPrefs, 1);
            PlayerPrefs.Save();
			MoPubAds.destroyBanner ();
            Removeaddbutton.SetActive(false);
            Debug.Log("Puchased Called 02");
        }
    }


    void Start()
    {
        Time.timeScale = 1;
        // The default of -1 tells a missing key apart from a saved 0, so existing money is never
        // reset.
        if (PlayerPrefs.GetInt(Level_Manager.money, -1) == -1)
        {
            PlayerPrefs.SetInt(Level_Manager.money, 0);
        }
        exitDialog.SetActive(false);
        loadingImage.SetActive(false);

		if (PlayerPrefs.GetInt (MoPubAds._RemoveAdPrefs, 0) == 1) {
            Removeaddbutton.SetActive(false);
        }
        // On a first run this sets the count to 1, so level 0 can be played.
        if (PlayerPrefs.GetInt(UnlockedLevels, 0) == 0)
        {
            PlayerPrefs.SetInt(UnlockedLevels, 1);
        }
		MoPubAds.showBanner ();
		GoogleAnalyticsV4.getInstance().LogScreen("Main Menu");


    }

    void Update()
    {
        if (firstTime)
        {
            GP.SignIn();
            firstTime = false;
        }
        // Escape on the main menu opens the exit dialog and an interstitial. On level select it
        // closes the lock panel if that is open, and otherwise goes back to the main menu.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (UI[0].activeInHierarchy)
            {
                print("In exit");
                exitDialog.SetActive(true);
                mask.SetActive(true);
				MoPubAds.showAd (MoPubAds._interstitialOnStartId);
            }
            else if (UI[1].activeInHierarchy && !lockPanel.activeInHierarchy)
            {
                OnBackLevelClicked();
            }
            else if (UI[1].activeInHierarchy && lockPanel.activeInHierarchy)
            {
                lockPanel.SetActive(false);
            }
        }
    }

    public void OnPlayClicked()
    {
        // play records that the call came from the main menu panel; it decides below whether the
        // interstitial and analytics call run.
        if (UI[0].activeInHierarchy)
        {
            play = true;
        }
        UI[0].SetActive(false);
        UI[1].SetActive(true);
        if (play)
        {
			MoPubAds.showAd (MoPubAds._interstitialOnStartId);
            GoogleAnalyticsV4.getInstance().LogScreen("Level Selection");
        }
    }

    public void Onlevel_click(int level)
    {
        Level_Manager.levels = level;
        last_level = level;
    }
    public void OnBackLevelClicked()
    {
        UI[1].SetActive(false);
        UI[0].SetActive(true);
        GoogleAnalyticsV4.getInstance().LogScreen("Main Menu");
    }

    public void Onlevel_select()
    {

        // Example: with 3 unlocked, levels 0 to 2 load and level 3 opens the lock panel. A
        // negative level passes this check but does nothing.
        if (Level_Manager.levels < PlayerPrefs.GetInt(UnlockedLevels))
        {
            if (Level_Manager.levels > -1)
            {
                UI[1].SetActive(false);
                loadingImage.SetActive(true);
                LoadLevel();
            }
        }
        else
        {
            lockPanel.SetActive(true);
        }
    }

    public void LoadLevel()
    {
        // LoadScene finishes the switch on a later frame, so the banner hide call after it still
        // runs.
        SceneManager.LoadScene("Gameplay");
		MoPubAds.hideBanner ();
    }

    public void OnCar_back()
    {
        UI[1].SetActive(true);
        UI[2].SetActive(false);
		MoPubAds.showAd (MoPubAds._interstitialOnStartId);
        GoogleAnalyticsV4.getInstance().LogScreen("Level Selection");
    }


    public void OnMoreApps()
    {
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Sample+Game+Makers");
    }

    public void OnYes()
    {
        Application.Quit();
    }

    public void OnNo()
    {
        mask.SetActive(false);
        exitDialog.SetActive(false);
    }

    public void OnOk_Click(GameObject ok)
    {
        ok.SetActive(false);
    }

    public void OnOk_Click_Car(GameObject ok)
    {
        ok.SetActive(false);
    }

}
