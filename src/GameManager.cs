/*
 * Runs one level scene. On load it spawns the map prefab for the selected level and map, starts
 * that level's music, freezes time and copies the item counts from PlayerPrefs to the UI. Button
 * handlers pause, resume, retry, open help, go to the shop or menu, and advance or respawn.
 * Handlers that load a scene first reset PlayerController's static run flags, because statics
 * outlive Application.LoadLevel. Flash and magnet run 10-second coroutine timers whose flags other
 * scripts such as Carrot poll through the static _gameManager.
 */
using UnityEngine;
using System.Collections;

public class GameManager : MonoBehaviour {

    /// <summary>
    /// Set in Awake, so each loaded level scene replaces it with its own instance.
    /// </summary>
    public static GameManager _gameManager;
    public GameObject pausePanel;
    public GameObject help;
    public Animator anim;

    /// <summary>
    /// Copied from PlayerPrefs in Awake; the spend methods later read and write PlayerPrefs
    /// directly, not these fields.
    /// </summary>
    [HideInInspector()]public int itemCheckPoint;
    [HideInInspector()]public int itemFlash;
    [HideInInspector()]public int itemMagnet;
    public GameObject flash;
    [HideInInspector()]public bool useFlash;
    [HideInInspector()]public bool useMagnet;
    [HideInInspector()]public bool useCheckPoint;
    [HideInInspector()]public int cup;

    [HideInInspector()]public float scrollBGSpeed;
    public Sprite springs;

    public static bool loadShopFromGamePlay;

    GameObject map;

    void Awake()
    {
        // The resource name is the level and map joined as text, so level 1, map 3 loads "13"; a
        // prefab with that name must exist under Resources.
        map = Instantiate(Resources.Load(Menu1.selectedLevel + "" + Menu1.selectedMap)) as GameObject;
        map.transform.position = new Vector3(-5.811977f, -1.23f, 100);

        // gameBg needs a clip for every level index, and the persistent AudioManager must already
        // exist when this scene loads.
        AudioManager.audioManager.audioMan.clip = AudioManager.audioManager.gameBg[Menu1.selectedLevel];
        AudioManager.audioManager.audioMan.loop = true;
        AudioManager.audioManager.audioMan.Play();

        anim.Play("startgame");

        // The level starts frozen; in this class timeScale returns to 1 only in ResumeGame, Retry,
        // the respawn path of Next, and BackToMenu.
        Time.timeScale = 0;

        _gameManager = this;

        // GetInt returns 0 for a key never set, so a fresh install shows zero items.
        itemCheckPoint = PlayerPrefs.GetInt("itemCheckPoint");
        UIManager._uiManager.SetItemCheckPoint(itemCheckPoint);

        itemFlash = PlayerPrefs.GetInt("itemFlash");
        UIManager._uiManager.SetItemFlash(itemFlash);

        itemMagnet = PlayerPrefs.GetInt("itemMagnet");
        UIManager._uiManager.SetItemMagnet(itemMagnet);
    }

	public void PauseGame()
    {
        Advertisements.Instance.ShowInterstitial(null);
        pausePanel.SetActive(true);
        Time.timeScale = 0;
    }

    public void ResumeGame()
    {
        Advertisements.Instance.ShowInterstitial(null);
        pausePanel.SetActive(false);
        Time.timeScale = 1;
    }

    public void Retry()
    {
        Advertisements.Instance.ShowInterstitial(null);

        // Static run state survives LoadLevel, so it is cleared here before the same scene
        // reloads.
        PlayerController.currentPoint = 0;

        PlayerController.start = false;
        PlayerController.isDie = false;
        PlayerController.finish = false;

        pausePanel.SetActive(false);
        Time.timeScale = 1;
        Application.LoadLevel(Application.loadedLevel);
    }

    public void HelpGame()
    {
        Advertisements.Instance.ShowInterstitial(null);
        anim.enabled=true;
        anim.Play("helpenter");
        help.SetActive(true);
    }

    public void CloseHelp()
    {
        Advertisements.Instance.ShowInterstitial(null);
        anim.Play("helpexit");
    }

    public void Next()
    {
        //next map..
        if (PlayerController.life > 0)
        {
            // Each level has maps 0 to 9: map 4 goes to 5, while map 9 rolls to map 0 of the next
            // level.
            if (Menu1.selectedMap < 9)
            {
                Menu1.selectedMap++;
            }
            else if (Menu1.selectedMap == 9)
            {
                Menu1.selectedLevel++;
                Menu1.selectedMap = 0;
            }
            PlayerController.currentPoint = 0;
            PlayerController.start = false;
            PlayerController.isDie = false;
            PlayerController.finish = false;

            Application.LoadLevel(Application.loadedLevel);
        }
        //next play after died..
        else if (PlayerController.life == 0 && PlayerPrefs.GetInt("itemRespawn") >0)
        {
            // Respawn path: it spends one respawn token and resumes in the current scene without
            // reloading, keeping currentPoint.
            PlayerPrefs.SetInt("itemRespawn", PlayerPrefs.GetInt("itemRespawn") - 1);
            UIManager._uiManager.itemRespawn.text = PlayerPrefs.GetInt("itemRespawn").ToString();

            Time.timeScale = 1;

            PlayerController.start = false;
            PlayerController.isDie = false;
            PlayerController.finish = false;
            UIManager._uiManager.finishGame.SetActive(false);

            // Point 0 means no checkpoint is reached, so the player goes to the map's start point.
            // The string splits at its first space, so "3.5 -1.2" gives x 3.5 and " -1.2" for y,
            // which float.Parse accepts despite the leading space.
            if(PlayerController.currentPoint==0)
            {
                GameObject.FindGameObjectWithTag("Player").transform.position = 
                    new Vector3(float.Parse(UIManager._uiManager._dataMap["Esp0"][Menu1.selectedMap]["startPointPos"][1]["realPos"].ToString().Substring(0, 
                    UIManager._uiManager._dataMap["Esp0"][Menu1.selectedMap]["startPointPos"][1]["realPos"].ToString().IndexOf(" "))), 
                    float.Parse(UIManager._uiManager._dataMap["Esp0"][Menu1.selectedMap]["startPointPos"][1]["realPos"].ToString().Substring(
                    UIManager._uiManager._dataMap["Esp0"][Menu1.selectedMap]["startPointPos"][1]["realPos"].ToString().IndexOf(" "))), 0);

                GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = Vector3.zero;
            }
            else
            {
                // Only the pass where a equals currentPoint moves the player, using entry a-1; a
                // currentPoint above numberOfCheckPoint matches no pass, so the player stays put.
                for (int a = 1; a <= UIManager._uiManager.numberOfCheckPoint; a++)
                {
                    if (PlayerController.currentPoint == a)
                    {
                        GameObject.FindGameObjectWithTag("Player").transform.position =
                    new Vector3(float.Parse(UIManager._uiManager._dataMap["Esp0"][Menu1.selectedMap]["checkPointReallPos"][a - 1]["pos"].
                    ToString().Substring(0, UIManager._uiManager._dataMap["Esp0"][Menu1.selectedMap]["checkPointReallPos"][a - 1]["pos"].
                    ToString().IndexOf(" "))),
                    float.Parse(UIManager._uiManager._dataMap["Esp0"][Menu1.selectedMap]["checkPointReallPos"][a - 1]["pos"].
                    ToString().Substring(UIManager._uiManager._dataMap["Esp0"][Menu1.selectedMap]["checkPointReallPos"][a - 1]["pos"].
                    ToString().IndexOf(" "))), 0);

                        GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = Vector3.zero;
                    }
                }
            }
        }
    }

    public void Shop()
    {
        Advertisements.Instance.ShowInterstitial(null);
        // These statics persist into the menu scene that BackToMenu loads.
        Menu1.shopFrom = 1;
        loadShopFromGamePlay = true;
        // Leaves the run as BackToMenu does: its statics cleared and time running.
        BackToMenu();
    }

    public void FlashItem()
    {
        // Ignored while a flash is already running, so a second item cannot start an overlapping
        // timer.
        if(PlayerPrefs.GetInt("itemFlash") >0 && !useFlash)
        {
            useFlash = true;
            PlayerPrefs.SetInt("itemFlash", PlayerPrefs.GetInt("itemFlash") -1);
            UIManager._uiManager.SetItemFlash(PlayerPrefs.GetInt("itemFlash"));

            flash.SetActive(true);

            StartCoroutine(TimeUseItem(true));
        }
    }

    public void MagnetItem()
    {
        if (PlayerPrefs.GetInt("itemMagnet") > 0 && !useMagnet)
        {
            useMagnet = true;
            PlayerPrefs.SetInt("itemMagnet", PlayerPrefs.GetInt("itemMagnet") - 1);
            UIManager._uiManager.SetItemMagnet(PlayerPrefs.GetInt("itemMagnet"));
            StartCoroutine(TimeUseItem(false));
        }
    }

    IEnumerator TimeUseItem(bool isFlash)
    {
        // WaitForSeconds counts scaled time, so pausing with timeScale 0 also stops the item
        // countdown.
        yield return new WaitForSeconds(10);

        // Each timer clears the item it was started for, 10 seconds after that item began.
        if (isFlash)
        {
            useFlash = false;
            flash.SetActive(false);
        }
        else
        {
            useMagnet = false;
        }
    }

    public void CheckPointItem()
    {
        // These two assignments take effect even when no item is spent or the last checkpoint is
        // already reached.
        PlayerController.start = false;

        useCheckPoint = true;

        // The checkpoint count is parsed from map data. With 3 checkpoints and currentPoint 1, the
        // player jumps to point 2 using checkPointReallPos[1]; at point 3 nothing is spent.
        if (PlayerPrefs.GetInt("itemCheckPoint") > 0 && PlayerController.currentPoint < int.Parse(UIManager._uiManager._dataMap["Esp0"][Menu1.selectedMap]["checkPoint"].ToString()))
        {
            PlayerController.currentPoint++;

            for (int a = 1; a <= int.Parse(UIManager._uiManager._dataMap["Esp0"][Menu1.selectedMap]["checkPoint"].ToString()); a++)
            {
                if (PlayerController.currentPoint == a)
                {
                    GameObject.FindGameObjectWithTag("Player").transform.position =
                    new Vector3(float.Parse(UIManager._uiManager._dataMap["Esp0"][Menu1.selectedMap]["checkPointReallPos"][a-1]["pos"].ToString().Substring(0, UIManager._uiManager._dataMap["Esp0"][Menu1.selectedMap]["checkPointReallPos"][a-1]["pos"].ToString().IndexOf(" "))),
                    float.Parse(UIManager._uiManager._dataMap["Esp0"][Menu1.selectedMap]["checkPointReallPos"][a-1]["pos"].ToString().Substring(UIManager._uiManager._dataMap["Esp0"][Menu1.selectedMap]["checkPointReallPos"][a-1]["pos"].ToString().IndexOf(" "))), 0);

                    GameObject.FindGameObjectWithTag("Player").transform.eulerAngles = Vector3.zero;
                }
            }

            // The item is deducted only after the jump, and only inside this guarded branch.
            PlayerPrefs.SetInt("itemCheckPoint", PlayerPrefs.GetInt("itemCheckPoint") - 1);
            UIManager._uiManager.SetItemCheckPoint(PlayerPrefs.GetInt("itemCheckPoint"));
        }
    }

    public void BackToMenu()
    {
        PlayerController.start = false;
        PlayerController.isDie = false;
        PlayerController.finish = false;
        PlayerController.currentPoint = 0;

        // Restored because the level can be left while paused or still frozen from Awake.
        Time.timeScale = 1;
        Application.LoadLevel("Mainmenu");
    }

}
