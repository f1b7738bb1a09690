/*
 * Drives the bunny on a side-scrolling track. It moves right on its own, goes faster while
 * sprinting, jumps from the "Ground" or "caugo" layers, tilts on slopes, and reacts to tagged
 * triggers and collisions. Start applies the chosen skin, resets life to 3 and reads the map's
 * carrot count from UIManager's map data for Menu1.selectedMap. Touching a "dead" object costs a
 * life: the bunny either respawns after a second at the start point or its last checkpoint, or the
 * lose screen appears. The "finish" trigger scores the run and writes best score, records and
 * unlocks to PlayerPrefs under keys built from Menu1's selected level and map.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlayerController : MonoBehaviour
{
    public Rigidbody2D _body;

    public Animator _anim;

    public Transform checkGroundPos;

    public Texture2D[] bunnyTexture;

    public Material materialBunny;

    public GameObject skate;

    /// <summary>
    /// isGround is refreshed every frame. checkJump makes the airborne sprint animation get picked
    /// once per time in the air. canDie blocks repeat deaths until the respawn coroutine clears it.
    /// </summary>
    private bool isGround, isFast, canSlide, checkJump, checkSide, canDie;

    private int jumpType, collectedCarrot;

    /// <summary>
    /// Number of checkpoints passed; 0 means the bunny respawns at the start point.
    /// </summary>
    public static int currentPoint;

    /// <summary>
    /// False until the first D press or StartSprint call; while it is false the bunny does not move
    /// and ScrollBG does not scroll.
    /// </summary>
    public static bool start;
    
    public GameObject checkPointNotice;

    

    [HideInInspector]
    public int totalCarrotOfCurrentMap;

    /// <summary>
    /// Set to 3 in Start; each death subtracts one, and reaching 0 ends the run.
    /// </summary>
    public static int life;

    /// <summary>
    /// isDie pauses movement during the death knock-back; finish stops movement once the finish
    /// trigger is hit.
    /// </summary>
    public static bool isDie, finish;

    public SpriteRenderer leftLeg, rightLeg, leftHand, rightHand, body;
    public Sprite[] bunnyLeftLeg, bunnyRightLeg, bunnyBody, bunnyLeftHand, bunnyRightHand;

    /// <summary>
    /// True for one second after a cup pickup, so overlapping triggers count the cup only once.
    /// </summary>
    private bool canGetCup;

    void Start ()
    {
        // Matches the saved "bunny" index against 0 to 4. A missing key reads 0 and picks the
        // first skin; a value outside that range keeps the sprites set in the scene.
        for (int i = 0; i < 5; i++)
        {
            if(PlayerPrefs.GetInt("bunny") == i)
            {
                leftLeg.sprite = bunnyLeftLeg[i];
                rightLeg.sprite = bunnyRightLeg[i];
                leftHand.sprite = bunnyLeftHand[i];
                rightHand.sprite = bunnyRightHand[i];
                body.sprite = bunnyBody[i];
            }
        }
        materialBunny.mainTexture = bunnyTexture[1];
        life = 3;
        UIManager._uiManager.SetLife(life);
        collectedCarrot = 0;
        UIManager._uiManager.SetAchive(collectedCarrot);
        // Taken from the "Esp0" entry of the map data, indexed by the selected map; it sets how
        // much each carrot fills the progress bar and decides the full-carrot record.
        totalCarrotOfCurrentMap = int.Parse(UIManager._uiManager._dataMap["Esp0"][Menu1.selectedMap]["carrot"].ToString());
        canDie = true;

    }
    void Update()
    {
        // A 0.1-unit circle at checkGroundPos, tested against the "Ground" layer only; jumps also
        // accept the "caugo" layer separately.
        isGround = Physics2D.OverlapCircle(checkGroundPos.position, 0.1f, LayerMask.GetMask("Ground"));




        // D is the keyboard sprint: the first press starts the run, holding it sprints, and
        // releasing it returns to normal speed.
        if(Input.GetKeyDown(KeyCode.D))
        {
            start = true;
        }
        if(Input.GetKey(KeyCode.D))
        {
            isFast = true;
        }
        if (Input.GetKeyUp(KeyCode.D))
        {
            isFast = false;
        }
        // Normal speed is 5 units per second and sprint is 10, both along transform.right, so a
        // slope tilt also tilts the direction of travel.
        if (!isDie && start && finish == false)
        {
            if (isFast == false)
            {
                gameObject.transform.position += transform.right * 5f * Time.deltaTime;
            }
            else if (isFast == true)
            {
                if (isGround == true)
                {
                    checkJump = false;
                    _anim.Play("moveFast");
                }
                else if (checkJump == false)
                {
                    checkJump = true;
                    jumpType = Random.RandomRange(0, 3);
                    if (jumpType == 0)
                    {
                        _anim.Play("jump1");
                    }
                    else if (jumpType == 1)
                    {
                        _anim.Play("jump2");
                    }
                    else if (jumpType == 2)
                    {
                        _anim.Play("jump3");
                    }
                }
                gameObject.transform.position += transform.right * 10f * Time.deltaTime;
            }
        }
            // This key check sits outside the movement guard, so it runs whether or not the run
            // has started.
            if (Input.GetKeyDown(KeyCode.A))
            {
            if (isGround || Physics2D.OverlapCircle(checkGroundPos.position, 0.1f, LayerMask.GetMask("caugo")))
            {
                // Keyboard jumps set an upward speed of 13.5 and keep the horizontal speed; Jump
                // uses 12.
                _body.velocity = new Vector3(_body.velocity.x, 13.5f);
                jumpType = Random.RandomRange(0, 3);
                if (jumpType == 0)
                {
                    _anim.Play("jump1");
                    // Clearing Slide lets the jump animation leave the slope-slide state.
                    _anim.SetBool("Slide", false);
                }
                else if (jumpType == 1)
                {
                    _anim.Play("jump2");
                    _anim.SetBool("Slide", false);
                }
                else if (jumpType == 2)
                {
                    _anim.Play("jump3");
                    _anim.SetBool("Slide", false);

                }
                
            }
        }
       


    }


    void OnCollisionEnter2D(Collision2D col)
    {
        // "docxuong" and "docngang" contacts turn on the two slide animations; a "dead" contact
        // clears both.
        if(col.gameObject.tag == "docxuong")
        {
            _anim.SetBool("Slide", true);
        }
        else if(col.gameObject.tag == "docngang")
        {
            _anim.SetBool("Slide1", true);
        }
        else if(col.gameObject.tag == "dead")
        {
            _anim.SetBool("Slide", false);
            _anim.SetBool("Slide1", false);
            // canDie stays false until ContinousGame resets it a second later, so repeated
            // contacts with the same hazard cost only one life.
            if(canDie == true)
            {
                Advertisements.Instance.ShowInterstitial("Interstitial_Android");
                AudioManager.audioManager.audioMan1.PlayOneShot(AudioManager.audioManager.audioEff[3]);
                canDie = false;
                iTween.RotateTo(gameObject, iTween.Hash("rotation", new Vector3(0f, 0f, -150f), "time", 0.5f, "easeType", iTween.EaseType.linear));
                // Knocks the bunny 5 units up and right while spinning it to -150 degrees, both
                // over half a second.
                iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(transform.position.x + 5f, transform.position.y + 5f, 0), "time", 0.5f, "easeType", iTween.EaseType.linear));
                isDie = true;
                life--;
                
                // Starting from 3 lives, the first two deaths respawn the bunny and the third
                // shows the lose screen.
                if (life > 0)
                {
                    UIManager._uiManager.SetLife(life);
                    StartCoroutine(ContinousGame());
                } 
                else
                {
                    Advertisements.Instance.ShowInterstitial("Interstitial_Android");
                    start = false;
                    AudioManager.audioManager.audioMan.Stop();
                    AudioManager.audioManager.audioMan1.PlayOneShot(AudioManager.audioManager.audioEff[4]);
                    UIManager._uiManager.SetLife(life);
                    UIManager._uiManager.finishGame.SetActive(true);
                    UIManager._uiManager.loseGame.SetActive(true);
                    UIManager._uiManager.score.SetActive(false);
                    UIManager._uiManager.achivement.SetActive(false);
                    UIManager._uiManager.totalRespawn.SetActive(true);
                    // A loss uses levelOrCheckPoint index 1 and a win uses index 0.
                    UIManager._uiManager.levelorCheckPointBtn.sprite = UIManager._uiManager.levelOrCheckPoint[1];
                    UIManager._uiManager.itemRespawn.text = PlayerPrefs.GetInt("itemRespawn").ToString();
                }
            }
        }


    }

    void OnTriggerEnter2D(Collider2D col)
    {
        // Slope entry triggers tilt the bunny 28 degrees down or up. The tilt takes 0.2 s while
        // sprinting and 0.4 s otherwise, and OnTriggerExit2D levels it out again.
        if(col.gameObject.tag == "dongxuongbegin")
        {
            if (isFast == true)
            {
                iTween.RotateTo(gameObject, iTween.Hash("rotation", new Vector3(0f, 0f, -28f), "time", 0.2f, "easeType", iTween.EaseType.linear));
            }
            else
            {
                iTween.RotateTo(gameObject, iTween.Hash("rotation", new Vector3(0f, 0f, -28f), "time", 0.4f, "easeType", iTween.EaseType.linear));
            }
        }
        else if(col.gameObject.tag == "doclenbegin")
        {
            if (isFast == true)
            {
                iTween.RotateTo(gameObject, iTween.Hash("rotation", new Vector3(0f, 0f, 28f), "time", 0.2f, "easeType", iTween.EaseType.linear));

            }
            else
            {
                iTween.RotateTo(gameObject, iTween.Hash("rotation", new Vector3(0f, 0f, 28f), "time", 0.4f, "easeType", iTween.EaseType.linear));

            }
        }
        else if(col.gameObject.tag == "hetdoc")
        {
            _anim.SetBool("Slide", false);
            _anim.SetBool("Slide1", false);
        }
        else if(col.gameObject.tag == "carrot")
        {
            AudioManager.audioManager.audioMan1.PlayOneShot(AudioManager.audioManager.audioEff[0]);
            // Each pickup fills 1/total of the bar; with 20 carrots on the map, each adds 0.05.
            UIManager._uiManager.carrotStatus.fillAmount += 1.0f/(totalCarrotOfCurrentMap);
            // Enabling the carrot's Animator plays its pickup animation; the object is not removed
            // here.
            col.gameObject.GetComponent<Animator>().enabled = true;
            collectedCarrot++;
            // The saved "carrot" total grows at pickup time, before the run ends, and Menu1 shows
            // that total.
            PlayerPrefs.SetInt("carrot", PlayerPrefs.GetInt("carrot") + 1);
            UIManager._uiManager.SetAchive(collectedCarrot);
        }
        else if (col.gameObject.tag == "cup")
        {
            AudioManager.audioManager.audioMan1.PlayOneShot(AudioManager.audioManager.audioEff[1]);
            if (canGetCup == false)
            {
                canGetCup = true;
                GameManager._gameManager.cup += 1;
                // Plays the animation for the slot matching the new count: a second cup plays
                // "getcup2" on cupImage[1]. A count above the array length plays nothing.
                for (int i = 1; i <= UIManager._uiManager.cupImage.Length; i++)
                {
                    if (i == GameManager._gameManager.cup)
                    {
                        UIManager._uiManager.cupImage[i - 1].GetComponent<Animator>().Play("getcup" + i);
                    }
                }
                col.gameObject.GetComponent<Animator>().Play("cupdisappear");
                StartCoroutine(WaitToGetCup());
            }
            
            
        }
        else if(col.gameObject.tag == "checkPoint")
        {
            AudioManager.audioManager.audioMan1.PlayOneShot(AudioManager.audioManager.audioEff[2]);
            // While a checkpoint respawn is in use, checkpoints are not counted. Disabling the
            // collider stops one checkpoint from counting twice. The notice shows until its
            // animation ends (NoticeFinish).
            if (GameManager._gameManager.useCheckPoint == false)
            {
                currentPoint++;
                col.gameObject.GetComponent<Collider2D>().enabled = false;
                checkPointNotice.SetActive(true);
            }
        }
        else if(col.gameObject.tag == "finish")
        {
            Advertisements.Instance.ShowInterstitial("Interstitial_Android");
            finish = true;
            AudioManager.audioManager.audioMan.Stop();
            AudioManager.audioManager.audioMan1.PlayOneShot(AudioManager.audioManager.audioEff[4]);
            UIManager._uiManager.finishGame.SetActive(true);
            UIManager._uiManager.winGame.SetActive(true);
            UIManager._uiManager.totalRespawn.SetActive(false);
            UIManager._uiManager.levelorCheckPointBtn.sprite = UIManager._uiManager.levelOrCheckPoint[0];

            #region Score
            // The score is random in 250 to 299, because the int overload excludes the upper
            // bound.
            int rand = Random.Range(250, 300);
            UIManager._uiManager.gameScore.text = rand.ToString();
            // The best-score key is "best" plus level and map, e.g. "best03". A missing key reads
            // 0, so the first finish always saves.
            if (PlayerPrefs.GetInt("best" + Menu1.selectedLevel.ToString() + Menu1.selectedMap.ToString()) <= rand)
            {
                PlayerPrefs.SetInt("best" + Menu1.selectedLevel.ToString() + Menu1.selectedMap.ToString(), rand);

                UIManager._uiManager.bestScore.text = PlayerPrefs.GetInt("best" + Menu1.selectedLevel.ToString() + Menu1.selectedMap.ToString()).ToString();
            }
            else
            {
                UIManager._uiManager.bestScore.text = PlayerPrefs.GetInt("best" + Menu1.selectedLevel.ToString() + Menu1.selectedMap.ToString()).ToString();
            }
            #endregion
            #region getCup
            // Collecting exactly four cups in the run sets the cup record for this level and map.
            if (GameManager._gameManager.cup == 4)
            {
                UIManager._uiManager.fullCup.sprite = UIManager._uiManager.fullCupSpr[1];
                PlayerPrefs.SetInt("cup" + Menu1.selectedLevel.ToString() + Menu1.selectedMap.ToString(), 1);
            }
            else
            {
                UIManager._uiManager.fullCup.sprite = UIManager._uiManager.fullCupSpr[0];
            }
            #endregion
            #region SetNoSlam
            // Finishing with all 3 lives, that is with no deaths, sets the life record.
            if (life == 3)
            {
                UIManager._uiManager.noSlam.sprite = UIManager._uiManager.noSlamSpr[1];
                PlayerPrefs.SetInt("life" + Menu1.selectedLevel.ToString() + Menu1.selectedMap.ToString(), 1);
            }
            else
            {
                UIManager._uiManager.noSlam.sprite = UIManager._uiManager.noSlamSpr[0];
            }
            #endregion
            #region SetcarrotColle
            // The carrot record needs every carrot on the map; collectedCarrot restarts at 0 in
            // Start.
            if (collectedCarrot == totalCarrotOfCurrentMap)
            {
                PlayerPrefs.SetInt("carrot" + Menu1.selectedLevel.ToString() + Menu1.selectedMap.ToString(), 1);
            }
            #endregion

            // Unlocks the next map: finishing level 0, map 2 writes "map03".
            PlayerPrefs.SetInt("map" + Menu1.selectedLevel.ToString() + (Menu1.selectedMap + 1).ToString(), 1);

            // The key checked is the map just played, which was already 1 for it to be selectable.
            // Finishing map 9 of level 0 therefore writes "level1" and "map10", opening the next
            // level and its first map.
            if(Menu1.selectedMap == 9 && PlayerPrefs.GetInt("map" + Menu1.selectedLevel.ToString() + Menu1.selectedMap.ToString()) == 1)
            {
                    PlayerPrefs.SetInt("level" + (Menu1.selectedLevel + 1).ToString(), 1);
                    PlayerPrefs.SetInt("map" + (Menu1.selectedLevel + 1).ToString() + 0.ToString(), 1);
            }
        }
        else if(col.gameObject.tag == "Spring")
        {
            col.gameObject.GetComponent<Animator>().Play("Spring");
            // Sets the vertical speed to 40, far above a normal jump, and keeps the horizontal
            // speed.
            _body.velocity = new Vector3(_body.velocity.x, 40, 0f);
        }
    }

    IEnumerator WaitToGetCup()
    {
        // Re-enables cup pickup after one second.
        yield return new WaitForSeconds(1f);
        canGetCup = false;
    }

    /// <summary>
    /// Leaving a slope entry trigger rotates the bunny back to level: 0.2 s while sprinting, 0.3 s
    /// otherwise.
    /// </summary>
    void OnTriggerExit2D(Collider2D col)
    {
        if (col.gameObject.tag == "dongxuongbegin" || col.gameObject.tag == "doclenbegin")
        {
            if (isFast == true)
            {
                iTween.RotateTo(gameObject, iTween.Hash("rotation", Vector3.zero, "time", 0.2f, "easeType", iTween.EaseType.linear));
            }
            else
            {
                iTween.RotateTo(gameObject, iTween.Hash("rotation", Vector3.zero, "time", 0.3f, "easeType", iTween.EaseType.linear));
            }
        }
        if(col.tag == "docxuong")
        {
            checkSide = false;
        }
    }

    public void CheckGround()
    {
        // Turns on Slide only when the ground circle touches the "caugo" layer.
        if(Physics2D.OverlapCircle(checkGroundPos.position, 0.1f, LayerMask.GetMask("caugo")))
        {
            _anim.SetBool("Slide",true); 
        }
    }

    IEnumerator ContinousGame()
    {
        yield return new WaitForSeconds(1f);
        #region replaceBunny
        // Runs after the one-second knock-back and re-arms movement and death. start is cleared,
        // so the bunny waits for D or StartSprint before it moves again.
        isDie = false;
        start = false;
        canDie = true;
        // Before any checkpoint, the spot is entry 1 of "startPointPos" in the selected map's
        // data; otherwise it is checkpoint entry currentPoint - 1.
        if (currentPoint == 0)
        {
            // "realPos" holds "x y" split at the first space; the y part keeps the leading space.
            gameObject.transform.position = new Vector3(float.Parse(UIManager._uiManager._dataMap["Esp0"][Menu1.selectedMap]["startPointPos"][1]["realPos"].ToString().Substring(0, UIManager._uiManager._dataMap["Esp0"][Menu1.selectedMap]["startPointPos"][1]["realPos"].ToString().IndexOf(" "))),
                float.Parse(UIManager._uiManager._dataMap["Esp0"][Menu1.selectedMap]["startPointPos"][1]["realPos"].ToString().Substring(UIManager._uiManager._dataMap["Esp0"][Menu1.selectedMap]["startPointPos"][1]["realPos"].ToString().IndexOf(" "))), 0f);
            // Rotation is reset too, undoing the death spin. For example, a realPos of "12.5 3"
            // places the bunny at (12.5, 3, 0).
            gameObject.transform.eulerAngles = Vector3.zero;
        }
        else
        {
            // If currentPoint is above numberOfCheckPoint, no entry matches and the bunny stays
            // where the knock-back left it.
            for (int i = 1; i <= UIManager._uiManager.numberOfCheckPoint; i++)
            {
                if (currentPoint == i)
                {
                    gameObject.transform.position = new Vector3(float.Parse(UIManager._uiManager._dataMap["Esp0"][Menu1.selectedMap]["checkPointReallPos"][i - 1]["pos"].ToString().Substring(0, UIManager._uiManager._dataMap["Esp0"][Menu1.selectedMap]["checkPointReallPos"][i - 1]["pos"].ToString().IndexOf(" "))),
                        float.Parse(UIManager._uiManager._dataMap["Esp0"][Menu1.selectedMap]["checkPointReallPos"][i - 1]["pos"].ToString().Substring(UIManager._uiManager._dataMap["Esp0"][Menu1.selectedMap]["checkPointReallPos"][i - 1]["pos"].ToString().IndexOf(" "))), 0f);
                    gameObject.transform.eulerAngles = Vector3.zero;
                }
            }
        }
        #endregion

    }

    public void NoticeFinish()
    {
        // Hides the notice shown when a checkpoint is passed.
        checkPointNotice.SetActive(false);
    }

    /// <summary>
    /// Same effect as pressing and holding D: it starts the run and sprints. StopSprint matches
    /// releasing D.
    /// </summary>
    public void StartSprint()
    {
        start = true;
        isFast = true;
    }
    public void StopSprint()
    {
        isFast = false;
    }
    /// <summary>
    /// Same ground test as the A key, but with an upward speed of 12 instead of 13.5.
    /// </summary>
    public void Jump()
    {
        if (isGround || Physics2D.OverlapCircle(checkGroundPos.position, 0.1f, LayerMask.GetMask("caugo")))
        {
            _body.velocity = new Vector3(_body.velocity.x, 12f);
            jumpType = Random.RandomRange(0, 3);
            if (jumpType == 0)
            {
                _anim.Play("jump1");
                _anim.SetBool("Slide", false);
            }
            else if (jumpType == 1)
            {
                _anim.Play("jump2");
                _anim.SetBool("Slide", false);
            }
            else if (jumpType == 2)
            {
                _anim.Play("jump3");
                _anim.SetBool("Slide", false);

            }

        }
    }
}
