/*
 * Runs the main menu's panel flow and reads saved progress from PlayerPrefs. Awake unlocks the
 * first level and its first map, sets the lock overlays and map labels, and can reopen the shop
 * straight away when returning from gameplay. StartGame slides the background down and shows the
 * level panel (menu2) once the tween calls Complete. LevelSelect switches to the map panel (menu3)
 * for an unlocked level, and MapSelect loads the Gameplay scene for an unlocked map. The static
 * selectedLevel and selectedMap are read by PlayerController to build its save keys, and shopFrom
 * records which panel the shop returns to.
 */
using UnityEngine;
using UnityEngine.UI;


public class Menu1 : MonoBehaviour
{
    /// <summary>
    /// Set in Awake to the current menu instance so other scripts can reach it.
    /// </summary>
    public static Menu1 _mainmenu;


    public GameObject backGround;


    public GameObject menu1;

    public GameObject menu2;

    public GameObject menu21;

    public GameObject menu3;

    public GameObject shop;

    public GameObject[] levelLock;

    public GameObject[] mapLock;

    public GameObject[] mapInfo;

    public Text[] mapNumber;

    public Image[] cupRecord;

    public Image[] lifeRecode;

    public Image[] carrotCollectRecode;

    public Sprite[] cupRecodeSpr;

    public Sprite[] lifeRecodeSpr;

    public Sprite[] carrotCollectRecodeSpr;

    public Text[] bestScore;

    /// <summary>
    /// Static so the values survive loading the Gameplay scene, where PlayerController reads them.
    /// </summary>
    public static int selectedLevel;

    public static int selectedMap;

    public Image musicBtn;

    public Image soundBtn;

    public Sprite[] musicSpr;

    public Sprite[] soundSpr;

    public Text totalCarrot;
    public GameObject totalCarrotHave;

    /// <summary>
    /// 0 when the shop was opened over the level panel, 1 when opened over the map panel;
    /// BackFromShop reads it.
    /// </summary>
    public static int shopFrom;


	void Awake ()
    {
        totalCarrot.text = PlayerPrefs.GetInt("carrot").ToString();
        _mainmenu = this;
        // Level 0 is always forced open, so a fresh save still has one playable level.
        PlayerPrefs.SetInt("level0", 1);
        for (int i = 0; i < levelLock.Length; i++)
        {
            // Keys are "level" plus the index, e.g. "level2"; a missing key reads as 0 and leaves
            // the lock shown.
            if(PlayerPrefs.GetInt("level" + i) == 1)
            {
                levelLock[i].SetActive(false);
            }
            else
            {
                levelLock[i].SetActive(true);
            }
        }
        // Map keys join the level and map index with no separator: level 0, map 0 gives "map00".
        PlayerPrefs.SetInt("map00", 1);
        for (int j = 0; j < mapNumber.Length; j++)
        {
            // Labels are one-based: entry 0 shows "1".
            mapNumber[j].text = (j + 1).ToString();
        }
        // Opened from gameplay: the shop shows over the selected level's map selector, where back
        // from the shop returns.
        if (GameManager.loadShopFromGamePlay)
        {
            GameManager.loadShopFromGamePlay = false;
            // Snaps the background to the spot StartGame tweens it to, so the layout matches
            // without waiting for the animation.
            backGround.transform.position = new Vector3(0f, -5.7f, 90f);
            menu1.SetActive(false);
            totalCarrotHave.SetActive(true);
            // LevelSelect activates menu3 for the saved level, then Shop(1) hides it behind the
            // shop, so backing out lands on the map panel.
            LevelSelect(selectedLevel);
            Shop(1);
        }
    }

    /// <summary>
    /// Function to start game
    /// </summary>
    public void StartGame()
    {
        Advertisements.Instance.ShowInterstitial("Interstitial_Android");
        // iTween calls Complete on this object when the one-second move ends, and Complete is what
        // shows menu2.
        iTween.MoveTo(backGround, iTween.Hash("position", new Vector3(0f, -5.7f, 90f), "time", 1.0f, "easeType", iTween.EaseType.linear, "oncompletetarget", this.gameObject, "oncomplete", "Complete"));
        menu1.SetActive(false);
        totalCarrotHave.SetActive(true);
    }
    void Complete()
    {
        menu2.SetActive(true);
        // menu21 is left at zero scale by LevelSelect and BackFromMapSelector, so this grows it
        // back in.
        iTween.ScaleTo(menu21, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "time", 1.0f, "easeType", iTween.EaseType.easeOutQuad));
    }

    /// <summary>
    /// Function to select level
    /// </summary>
    /// <param name="currentLevel"></param>
    public void LevelSelect(int currentLevel)
    {
        Advertisements.Instance.ShowInterstitial("Interstitial_Android");
        // Stored even when the level is locked; the panel switch below happens only for an
        // unlocked one.
        selectedLevel = currentLevel;
        if(PlayerPrefs.GetInt("level" + currentLevel) == 1)
        {
            menu2.SetActive(false);
            menu3.SetActive(true);
            menu21.transform.localScale = Vector3.zero;
            for(int i = 0; i < mapLock.Length; i++)
            {
                // Example: currentLevel 1 and i 3 read "map13"; unlocked maps show their info
                // panel and locked ones their lock.
                if(PlayerPrefs.GetInt("map" + currentLevel + i) == 1)
                {
                    mapInfo[i].SetActive(true);
                    mapLock[i].SetActive(false);
                }
                else
                {
                    mapInfo[i].SetActive(false);
                    mapLock[i].SetActive(true);
                }
            }
        }	
	}

    /// <summary>
    /// Function to select the map
    /// </summary>
    /// <param name="currentMap"></param>
    public void MapSelect(int currentMap)
    {
        Advertisements.Instance.ShowInterstitial("Interstitial_Android");
        selectedMap = currentMap;
        // Only the pass where j equals selectedLevel does anything, and the scene loads only when
        // that map's key is 1, so tapping a locked map changes nothing except selectedMap.
        for (int j = 0; j < levelLock.Length; j++)
        {
            if(j == selectedLevel)
            {
                for (int i = 0; i < mapLock.Length; i++)
                {
                    if (i == currentMap && PlayerPrefs.GetInt("map" + j + i) == 1)
                    {
                       
                        // Stops the menu music before the scene changes.
                        AudioManager.audioManager.audioMan.Stop();
                        Application.LoadLevel("Gameplay");
                    }
                }
            }
        }
    }
    /// <summary>
    /// Function to back from level selector
    /// </summary>
    public void BackFromLevelSelector()
    {
        Advertisements.Instance.ShowInterstitial("Interstitial_Android");
        menu2.SetActive(true);
        iTween.ScaleTo(menu21, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "time", 1.0f, "easeType", iTween.EaseType.easeOutQuad));
        menu3.SetActive(false);
    }

    /// <summary>
    /// Function to back from map selector
    /// </summary>
    public void BackFromMapSelector()
    {
        Advertisements.Instance.ShowInterstitial("Interstitial_Android");
        // When the tween ends, Complete1 shows menu1 again.
        iTween.MoveTo(backGround, iTween.Hash("position", new Vector3(0f, 5.7f, 90f), "time", 1.0f, "easeType", iTween.EaseType.linear, "oncompletetarget", this.gameObject, "oncomplete", "Complete1"));
        menu2.SetActive(false);
        menu21.transform.localScale = Vector3.zero;
        totalCarrotHave.SetActive(false);
    }
    void Complete1()
    {
        menu1.SetActive(true);
    }
    /// <summary>
    /// Function to open the shop
    /// </summary>
    /// <param name="index"></param>
    public void Shop(int index)
    {
        Advertisements.Instance.ShowInterstitial("Interstitial_Android");
        // Any index other than 0 or 1 leaves the panels unchanged.
        if(index == 0)
        {
            shopFrom = index;
            menu2.SetActive(false);
            shop.SetActive(true);
        }
        else if(index == 1)
        {
            shopFrom = index;
            menu3.SetActive(false);
            shop.SetActive(true);
        }
    }

    /// <summary>
    /// Function to back from shop
    /// </summary>
    public void BackFromShop()
    {
        Advertisements.Instance.ShowInterstitial("Interstitial_Android");
        if(shopFrom == 0)
        {
            shop.SetActive(false);
            menu2.SetActive(true);
        }
        else if(shopFrom == 1)
        {
            shop.SetActive(false);
            menu3.SetActive(true);
        }
    }

}
