using LitJson;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Drives the in-game display: a progress bar that maps the player's real x distance onto the bar's
/// width, checkpoint markers, counters and the leading-zero padding of the carrot count. Other
/// scripts reach it through _uiManager, set in Awake.
/// </summary>
public class UIManager : MonoBehaviour
{
    //UI script which allow other script can access it
    public static UIManager _uiManager;

    //bunny hop
    public GameObject player;

    //red point
    public GameObject redPoint;

    //start point and end point - real
    public GameObject startPoint;
    public GameObject endPoint;

    //start point and end point - virtual
    public GameObject virtualStartPoint;
    public GameObject virtualEndPoint;

    //Total collected carrot text
    public Text achivedCarrot;

    //string zero
    public Text zero;

    //text display item check point,
    //text display item flash
    //text display magnet
    //text display item respawn
    public Text itemCheckPoint;
    public Text itemFlash;
    public Text itemMagnet;
    public Text itemRespawn;

    //int save carrot temp
    [HideInInspector]
    public int temp;

    //total life text
    public Text life;

    //json data map
    [HideInInspector]
    public JsonData _dataMap;

    //vitural check point image
    public GameObject virtualCheckPoint;

    //road status
    public GameObject roadStatus;

    //carrot collected image ui
    public Image carrotStatus;

    //cup collected image ui
    public GameObject[] cupImage = new GameObject[4];

    //cupcollect display
    public GameObject cupCollect;

    //material of background
    public Material backgroundMat;

    //background texture
    public Texture2D[] backgroundTexture;

    //finish game
    public GameObject finishGame;

    //winGame
    public GameObject winGame;

    //loseGame
    public GameObject loseGame;

    //other
    public GameObject other;

    //score
    public GameObject score;

    //achivement
    public GameObject achivement;

    //total respawn
    public GameObject totalRespawn;

    //display game score
    public Text gameScore;

    //display best score
    public Text bestScore;

    //display number of check point
    [HideInInspector]
    public int numberOfCheckPoint;

    //distance real
    private float distanceReal;

    //distance virtual
    private float distanceVirtual;

    //object temp
    private GameObject obj;

    //start pos(real)
    private float startPos;

    //button image levelOrCheckPoint
    //sprite levelOrCheckPoint
    public Image levelorCheckPointBtn;
    public Sprite[] levelOrCheckPoint = new Sprite[2];

    //button full cup image
    //sprite full cup image
    public Image fullCup;
    public Sprite[] fullCupSpr = new Sprite[2];

    //button no slam
    //sprite no slam
    public Image noSlam;
    public Sprite[] noSlamSpr = new Sprite[2];

    //button height score
    //sprite height score
    public Image hightScore;
    public Sprite[] hightScoreSpr = new Sprite[2];

    #region Unity Methods

    private void Awake()
    {
        //get load data map
        _uiManager = this;

        // DataMap must be a text asset under a Resources folder; if it is missing, the cast yields
        // null and ToString throws.
        TextAsset _textAss = Resources.Load("DataMap") as TextAsset;

        _dataMap = JsonMapper.ToObject(_textAss.ToString());

        //set to carrot image zero
        carrotStatus.fillAmount = 0;

        //set background
        backgroundMat.mainTexture = backgroundTexture[Menu1.selectedLevel];
    }

    private void Start()
    {
        //get start pos
        for (int i = 0; i < _dataMap["Esp0"].Count; i++)
        {
            if(Menu1.selectedMap == i)
            {
                // Positions are stored as text "x y"; the part before the first space is x, e.g.
                // "12.5 3" gives 12.5.
                startPos = float.Parse(_dataMap["Esp0"][i]["startPointPos"][0]["localPos"].ToString().Substring(0, _dataMap["Esp0"][i]["startPointPos"][0]["localPos"].ToString().IndexOf(" ")));
                numberOfCheckPoint = int.Parse(_dataMap["Esp0"][i]["checkPoint"].ToString());
                distanceReal = Vector2.Distance(new Vector2(float.Parse(_dataMap["Esp0"][i]["startPointPos"][0]["localPos"].ToString().Substring(0, _dataMap["Esp0"][i]["startPointPos"][0]["localPos"].ToString().IndexOf(" "))), 0), new Vector2(float.Parse(_dataMap["Esp0"][i]["endPointPos"][0]["localPos"].ToString().Substring(0, _dataMap["Esp0"][i]["endPointPos"][0]["localPos"].ToString().IndexOf(" "))), 0));
                // Only x counts on both scales: distanceReal is the map's start-to-end x span,
                // distanceVirtual the bar's.
                distanceVirtual = Vector2.Distance(new Vector2(virtualStartPoint.transform.localPosition.x, 0), new Vector2(virtualEndPoint.transform.localPosition.x, 0));
            }
        }

        //get number of checkpoint and position
        for (int i = 0; i < numberOfCheckPoint; i++)
        {

                obj = Instantiate(virtualCheckPoint, Vector3.zero, Quaternion.identity);
                obj.transform.SetParent(roadStatus.transform);
                obj.transform.localScale = new Vector3(0.5f, 0.3f, 0);
                // Marker x is the x distance from the selected map's start (startPos) to checkpoint
                // i, scaled to the bar like the red point; the *100 and /100 cancel. E.g. real span
                // 50, bar 5, 20 units away gives 2.
                obj.transform.localPosition = new Vector3((Vector2.Distance(new Vector2(startPos, 0), new Vector2(float.Parse(_dataMap["Esp0"][Menu1.selectedMap]["checkPointLocalPos"][i]["pos"].ToString().Substring(0, _dataMap["Esp0"][Menu1.selectedMap]["checkPointLocalPos"][i]["pos"].ToString().IndexOf(" "))), 0)) * 100 / distanceReal * distanceVirtual / 100), -0.07f, 0);

            
        }
    }

    private void Update()
    {


        //real distance go to virtual distance
        redPoint.transform.localPosition = new Vector3((Vector2.Distance(new Vector2(startPos, 0), new Vector2(player.transform.localPosition.x, 0)) * 100 / distanceReal * distanceVirtual / 100), redPoint.transform.localPosition.y, 0);

        // Rebuilds the padding only when the digit count changes, so the two texts read as three
        // digits: "7" gets "00". At three or more digits the padding is empty.
        if (temp != achivedCarrot.text.Length)
        {

            temp = achivedCarrot.text.Length;
            zero.text = string.Empty;
            for (int i = 0; i < (3 - temp); i++)
            {
                zero.text += "0";
            }
        }
    }
    #endregion

    #region Methods
    public void SetAchive(int _value)
    {
        achivedCarrot.text = _value.ToString();
    }

    public void SetLife(int _value)
    {
        life.text = _value.ToString();
    }

    public void SetItemCheckPoint(int _value)
    {
        itemCheckPoint.text = _value.ToString();
    }

    public void SetItemFlash(int _value)
    {
        itemFlash.text = _value.ToString();
    }

    public void SetItemMagnet(int _value)
    {
        itemMagnet.text = _value.ToString();
    }
    #endregion
}
