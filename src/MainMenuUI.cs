/*
 * Drives the main menu: level unlocking, character pages, level browsing and scene loading. The
 * PlayerPrefs key "unlock" holds how many levels are open. SetLocks runs on enable and on start,
 * enabling that many levelButton entries and the joe, brad and lina buttons at 6, 11 and 16.
 * selectedLevel is set by SelectLevel, the arrow handlers and SelectFun, and PlayGame saves it as
 * "Level" before loading FarmScene. Escape toggles the quit panel, with the ad objects shown only
 * when "Purchasing" is 0.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
[RequireComponent(typeof(AudioSource))]
public class MainMenuUI : MonoBehaviour
{

    public AudioClip[] myAudioClip;
    public GameObject mainMenuPanel;
    public GameObject busSelectionPanel, levelSelectionPanel;
    public Button[] levelButton;
    public Image imageLoading;
    /// <summary>
    /// PlayGame checks against this copy, so changes to "unlock" take effect only after SetLocks
    /// runs again.
    /// </summary>
    int unLockLevels;
    /// <summary>
    /// One-based level number; the arrow handlers pass their zero-based levelButton index plus one.
    /// </summary>
    int selectedLevel = 1;
    public GameObject lockImage, levelQuitPanel;
    /// <summary>
    /// Index of the levelButton shown on the first page; the right arrow hides itself at 4, so this
    /// page spans indices 0 to 4.
    /// </summary>
    int curr = 0;
    /// <summary>
    /// Index 0 is the right arrow and index 1 the left: RightButton shows [1] and hides [0] at the
    /// last index, LeftButton does the reverse at the first.
    /// </summary>
    public GameObject[] leftRightButons;
    public GameObject[] leftRightButonsJoe;
    public GameObject[] leftRightButonsBrad;
    public GameObject[] leftRightButonsLina;
    /// <summary>
    /// The character pages share levelButton in blocks of five after the first page: 5 to 9, 10 to
    /// 14 and 15 to 19.
    /// </summary>
    int currJoe = 5;
    int currBrad = 10;
    int currLina = 15;
    int unlocked;
    public Button joe, brad, lina;
    public GameObject Pehlaylevels, joelevels, bradlevels, linalevels,playbtn;
    /// <summary>
    /// Needs at least four entries: the first three appear with the quit panel, and the fourth
    /// shows only while the quit panel is closed and "Purchasing" is 0.
    /// </summary>
    public GameObject[] adds;
    void OnEnable()
    {
        // Seeds "unlock" with 1 on a first run so level 1 is open before SetLocks reads it.
        if(!PlayerPrefs.HasKey("unlock"))
            PlayerPrefs.SetInt("unlock",1);

        SetLocks();
    }
    // Use this for initialization
    void Start()
    {

        AudioListener.volume = 1;
        Time.timeScale = 1;

        SetLocks();
GoogleAnalyticsV4.instance.LogScreen("Main Menu");
    }
    /// <summary>
    /// Thresholds follow the page offsets: unlock 6 opens index 5, the first of Joe's levels, so
    /// Joe's button turns on; 11 and 16 do the same for Brad and Lina. Buttons are only enabled
    /// here, never disabled.
    /// </summary>
    void UnlockCharacters()
    {
        unlocked = PlayerPrefs.GetInt("unlock");
        if (unlocked>=6)
        {
            joe.interactable = true;
        }
        if (unlocked >= 11)
        {
            brad.interactable = true;
        }
        if (unlocked >= 16)
        {
            lina.interactable = true;
        }
       
    }
    // Update is called once per frame
    void Update()
    {
        // Escape opens the quit panel only from the main menu panel and closes it from anywhere; a
        // "Purchasing" value other than 0 or 1 makes both branches do nothing.
        if (Input.GetKeyDown(KeyCode.Escape) && !levelQuitPanel.activeInHierarchy)
        {
            if (mainMenuPanel.activeSelf && PlayerPrefs.GetInt("Purchasing") == 0)
            {
                for (int i = 0; i < 3; i++)
                {
                    adds[i].SetActive(true);
                }
                adds[3].SetActive(false);
                levelQuitPanel.SetActive(true);
            }
            else if (mainMenuPanel.activeSelf && PlayerPrefs.GetInt("Purchasing") == 1)
            {
                for (int i = 0; i < 3; i++)
                {
                    adds[i].SetActive(false);
                }
                adds[3].SetActive(false);
                levelQuitPanel.SetActive(true);
            }
        }
        else if(levelQuitPanel.activeInHierarchy && Input.GetKeyDown(KeyCode.Escape))
        {
            if (PlayerPrefs.GetInt("Purchasing") == 0)
            {
                for (int i = 0; i < 3; i++)
                {
                    adds[i].SetActive(false);

                }
                adds[3].SetActive(true);
                levelQuitPanel.SetActive(false);
            }
            else if (PlayerPrefs.GetInt("Purchasing") == 1)
            {
                for (int i = 0; i < 3; i++)
                {
                    adds[i].SetActive(false);

                }
                adds[3].SetActive(false);
                levelQuitPanel.SetActive(false);

            }
        }
          
    }
   

   /// <summary>
   /// Hides the main menu at once; what follows is decided one frame later in LoadAds.
   /// </summary>
   public void Play()
    {
        PlaySound(0);
        mainMenuPanel.SetActive(false);
       
            StartCoroutine(LoadAds());
        

    
    }
    /// <summary>
    /// Shows the bus selection panel once "FirstLevelCleared" exists, otherwise loads FarmScene
    /// directly. Either way an ad load is requested while "isAdsoff" is 0.
    /// </summary>
    IEnumerator LoadAds()
    {


        yield return null;
        if (PlayerPrefs.HasKey("FirstLevelCleared"))
        {
            busSelectionPanel.SetActive(true);
        }
        else
        {
            imageLoading.gameObject.SetActive(true);
            SceneManager.LoadScene("FarmScene");

        }
        if (PlayerPrefs.GetInt("isAdsoff") == 0)
        {
            AdsHandler.Instance.LoadAd();
        }
        StopCoroutine(LoadAds());
    }
    public void showad()
    {
    }

    public void BackToMain()
    {
        PlaySound(0);
        busSelectionPanel.SetActive(false);
        mainMenuPanel.SetActive(true);
    }
    public void LevelSelection()
    {
        PlaySound(0);
        busSelectionPanel.SetActive(false);
        levelSelectionPanel.SetActive(true);
    }
    public void SelectLevel(int lvl)
    {
        selectedLevel = lvl;

    }
    public void SetLocks()
    {
        unLockLevels = PlayerPrefs.GetInt("unlock");
        // Requires levelButton to hold at least "unlock" entries; e.g. unlock 3 enables indices 0
        // to 2, and later buttons keep their scene state.
        for (int i = 0; i < unLockLevels; i++)
        {
            levelButton[i].interactable = true;
        }

UnlockCharacters();
    }
    /// <summary>
    /// Loads only when the chosen number is at most the unlock count, so with "unlock" at 3 levels
    /// 1 to 3 start but level 4 does not.
    /// </summary>
    public void PlayGame()
    {
        PlaySound(0);
        if (selectedLevel <= unLockLevels)
        {
            PlayerPrefs.SetInt("Level", selectedLevel);
            LoadingImage();
            SceneManager.LoadScene("FarmScene");

        }
    }
    public void Return()
    {
        PlaySound(0);
        busSelectionPanel.SetActive(true);
        levelSelectionPanel.SetActive(false);

    }
    private void LoadingImage()
    {
        imageLoading.gameObject.SetActive(true);
    }
    /// <summary>
    /// Every call here passes 0, so the same clip plays on each menu click.
    /// </summary>
    private void PlaySound(int index)
    {
        AudioSource audio = GetComponent<AudioSource>();
        audio.clip = myAudioClip[index];
        audio.Play();

    }
    public void QuitLevel()
    {
        Application.Quit();
    }
    public void RateUs()
    {
          Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.tractorfarmingsimulator2");
    }
    public void Moregames()
    {
        Application.OpenURL("https://play.google.com/store/apps/developer?id=JalbeRex");
    }
    /// <summary>
    /// Shows the next button, hides the current one and selects its level; e.g. from curr 3 it
    /// shows index 4, hides 3, hides the right arrow and selects level 5.
    /// </summary>
    public void RightButton()
    {
        curr++;
        leftRightButons[1].SetActive(true);
        levelButton[curr].gameObject.SetActive(true);
        levelButton[curr - 1].gameObject.SetActive(false);
        if (curr == 4)
        {
            leftRightButons[0].SetActive(false);
        }
        SelectLevel(curr + 1);
    }
    /// <summary>
    /// At index 0 the left arrow hides; from curr 1 it shows index 0, hides index 1 and selects
    /// level 1.
    /// </summary>
    public void LeftButton()
    {
        curr--;
        levelButton[curr].gameObject.SetActive(true);
        levelButton[curr + 1].gameObject.SetActive(false);
        leftRightButons[0].SetActive(true);
        if (curr == 0)
        {
            leftRightButons[0].SetActive(true);
            leftRightButons[1].SetActive(false);
        }
        SelectLevel(curr + 1);
    

    }

    /// <summary>
    /// Carousel for Joe's page over indices 5 to 9, so it selects levels 6 to 10.
    /// </summary>
    public void JoeRightButton()
    {
        currJoe++;
        leftRightButonsJoe[1].SetActive(true);
        levelButton[currJoe].gameObject.SetActive(true);
        levelButton[currJoe - 1].gameObject.SetActive(false);
        if (currJoe == 9)
        {
            leftRightButonsJoe[0].SetActive(false);
        }
        SelectLevel(currJoe + 1);
    }
    public void JoeLeftButton()
    {
        currJoe--;
        levelButton[currJoe].gameObject.SetActive(true);
        levelButton[currJoe + 1].gameObject.SetActive(false);
        leftRightButonsJoe[0].SetActive(true);
        if (currJoe == 5)
        {
            leftRightButonsJoe[0].SetActive(true);
            leftRightButonsJoe[1].SetActive(false);
        }
        SelectLevel(currJoe + 1);
    }

    /// <summary>
    /// Brad's page over indices 10 to 14, selecting levels 11 to 15.
    /// </summary>
    public void BradRightButton()
    {
        currBrad++;
        leftRightButonsBrad[1].SetActive(true);
        levelButton[currBrad].gameObject.SetActive(true);
        levelButton[currBrad - 1].gameObject.SetActive(false);
        if (currBrad == 14)
        {
            leftRightButonsBrad[0].SetActive(false);
        }
        SelectLevel(currBrad + 1);
    }
    public void BradLeftButton()
    {
        currBrad--;
        levelButton[currBrad].gameObject.SetActive(true);
        levelButton[currBrad + 1].gameObject.SetActive(false);
        leftRightButonsBrad[0].SetActive(true);
        if (currBrad == 10)
        {
            leftRightButonsBrad[0].SetActive(true);
            leftRightButonsBrad[1].SetActive(false);
        }
        SelectLevel(currBrad + 1);
    }

    /// <summary>
    /// Lina's page over indices 15 to 19, selecting levels 16 to 20.
    /// </summary>
    public void LinaRightButton()
    {
        currLina++;
        leftRightButonsLina[1].SetActive(true);
        levelButton[currLina].gameObject.SetActive(true);
        levelButton[currLina - 1].gameObject.SetActive(false);
        if (currLina == 19)
        {
            leftRightButonsLina[0].SetActive(false);
        }
        SelectLevel(currLina + 1);
    }
    public void LinaLeftButton()
    {
        currLina--;
        levelButton[currLina].gameObject.SetActive(true);
        levelButton[currLina + 1].gameObject.SetActive(false);
        leftRightButonsLina[0].SetActive(true);
        if (currLina == 15)
        {
            leftRightButonsLina[0].SetActive(true);
            leftRightButonsLina[1].SetActive(false);
        }
        SelectLevel(currLina + 1); 
      
    }

    public void Buy1000()
    {
        CarPurchaseScript.Instance.Buy1000Gold();
    }
    /// <summary>
    /// Maps a stored "ExtraWork" of 0 to 3 onto the first level of each page (1, 6, 11, 16) and
    /// selects it; any other value passes through unchanged.
    /// </summary>
    public void SelectFun()
    {
        int level = PlayerPrefs.GetInt("ExtraWork");
        if (level == 0)
            level = 1;
        else if (level == 1)
            level = 6;
        else if (level == 2)
            level = 11;
        else if (level == 3)
            level = 16;
            
        SelectLevel(level);
        // Ranges are checked in order, so 1 opens the first page, 6 Joe's, 11 Brad's, 16 Lina's
        // and 7 also Joe's; 20 or above opens none.
        if (level < 5)
        {
            Pehlaylevels.SetActive(true);
        }
        else if (level < 10)
        {
            joelevels.SetActive(true);
        }
        else if (level < 15)
        {
            bradlevels.SetActive(true);
        }
        else if (level < 20)
        {
            linalevels.SetActive(true);
        }
    }
}
