/*
 * Plays the gameplay scene through the World base class. Play starts a map, which the tests treat
 * as a level and a map number, with level 0 map 0 as the default. Host.Step advances game time,
 * Host.Press and Host.Release hold keys, and Touch and Hit bring the player into contact with
 * scene objects. The assertions then read the UI, the saved PlayerPrefs, the static state of
 * PlayerController, Menu1 and GameManager, and the loaded level. The Jobs tests follow one feature
 * each, and the Rules tests cover edge cases such as the last life, a lower score and items with
 * none left.
 */
using UnityEngine;
using Xunit;

public class GameplayTests : World
{
    #region Jobs

    [Fact]
    public void G1_MapStartLoadsTheLevelAndHoldsTimeUntilReady()
    {
        // Two flash items are saved before the map loads, so the counter must read "2" as soon as
        // the map starts.
        PlayerPrefs.SetInt("itemFlash", 2);
        // With ready set to false the start is held, so the checks below see the startgame
        // animation and a time scale of 0.
        Play(1, 1, ready: false);

        AudioManager audio = AudioManager.audioManager;
        Assert.Same(audio.gameBg[1], audio.audioMan.clip);
        Assert.True(audio.audioMan.isPlaying);
        Assert.Equal("startgame", Game.anim.state);
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal("2", UI.itemFlash.text);
        Assert.Same(UI.backgroundTexture[1], UI.backgroundMat.mainTexture);
        // Map 1 has two checkpoints, at 30 and 60 of a road from 2 to 100, on a bar 5 wide.
        Assert.Equal(2, UI.roadStatus.transform.childCount);
        // The second marker is at 60, which is 58 of the road's 98 units past its start, so it
        // sits at 58 / 98 × 5, about 2.96, along the bar.
        Assert.Equal(58f / 98f * 5f, UI.roadStatus.transform.GetChild(1).localPosition.x, 3);
        PlayerController player = Player.GetComponent<PlayerController>();
        // No bunny choice is saved, so the body wears the sprite at index 0.
        Assert.Same(player.bunnyBody[0], player.body.sprite);
        Assert.Equal("3", UI.life.text);
        Assert.Equal("0", UI.achivedCarrot.text);
        Assert.Equal(3, player.totalCarrotOfCurrentMap);

        // Ready, sent as a message, sets the time scale back to 1 and turns the game animator off.
        Game.gameObject.SendMessage("Ready");
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Game.anim.enabled);
    }

    [Fact]
    public void G2_RunFollowsTheKeyAndMovesBarCameraAndBackground()
    {
        Play();
        Host.Step();
        Host.Press(KeyCode.D);
        // Holding D for one second carries the player from x 0 to x 10.
        Host.Step(1f);
        Assert.Equal(10f, Player.transform.position.x, 1);
        Host.Release(KeyCode.D);
        // After the key is released the player goes on another 5 units in the next second, so the
        // run does not stop at once.
        Host.Step(1f);
        Assert.Equal(15f, Player.transform.position.x, 1);

        // The red marker sits at 0.75 on the 5 wide bar, which is 15 percent of it, when the
        // player is at x 15.
        Assert.Equal(0.75f, UI.redPoint.transform.localPosition.x, 2);
        float cameraX = Camera.main.transform.position.x;
        // Only a range is checked here, so the camera may lag behind the player.
        Assert.InRange(cameraX, 5f, 15f);
        Assert.NotEqual(0f, UI.backgroundMat.mainTextureOffset.x);
        // Camera size 5 on a 1280 by 720 screen.
        Assert.Equal(15f, Scenes.background.transform.localScale.x, 3);
        // The height is the width, 15, times 720 / 1280, which gives 8.4375, so the background
        // keeps the screen's aspect.
        Assert.Equal(8.4375f, Scenes.background.transform.localScale.y, 3);
    }

    [Fact]
    public void G3_JumpOnTheGroundOnly()
    {
        Play();
        Host.Step();
        Rigidbody2D body = Player.GetComponent<Rigidbody2D>();
        Host.Press(KeyCode.A);
        Host.Step();
        Host.Release(KeyCode.A);
        // One step with A held on the ground gives an upward speed of 13.5 and an animator state
        // that starts with "jump".
        Assert.Equal(13.5f, body.velocity.y);
        Assert.StartsWith("jump", Player.GetComponent<Animator>().state);
        // Called directly while the player is still grounded, Jump sets the vertical speed to 12
        // instead of adding to the 13.5.
        Player.GetComponent<PlayerController>().Jump();
        Assert.Equal(12f, body.velocity.y);

        // The player is placed 5 units up with no speed, so after a step neither the key nor Jump
        // gives any lift.
        Player.transform.position = new Vector3(0f, 5f);
        body.velocity = Vector3.zero;
        Host.Step();
        Host.Press(KeyCode.A);
        Host.Step();
        Player.GetComponent<PlayerController>().Jump();
        Assert.Equal(0f, body.velocity.y);
    }

    [Fact]
    public void G4_SlopesTiltAndSlide()
    {
        Play();
        Host.Step();
        Touch(Scenes.slopeDownBegin);
        Host.Step(0.5f);
        // Entering the top of a down slope tilts the player to -28 degrees within half a second,
        // and leaving it eases the tilt back to 0.
        Assert.Equal(-28f, Player.transform.eulerAngles.z, 1);
        Player.SendMessage("OnTriggerExit2D", Scenes.slopeDownBegin.GetComponent<Collider2D>());
        Host.Step(0.5f);
        Assert.Equal(0f, Player.transform.eulerAngles.z, 1);
        Touch(Scenes.slopeUpBegin);
        Host.Step(0.5f);
        Assert.Equal(28f, Player.transform.eulerAngles.z, 1);

        Animator anim = Player.GetComponent<Animator>();
        Hit(Scenes.slopeDown);
        Hit(Scenes.slopeFlat);
        // Contact with slopeDown and then slopeFlat sets both slide flags, and touching slopeEnd
        // clears both.
        Assert.True(anim.GetBool("Slide") && anim.GetBool("Slide1"));
        Touch(Scenes.slopeEnd);
        Assert.False(anim.GetBool("Slide") || anim.GetBool("Slide1"));

        // Away from the bridge the ground check leaves Slide off, and one unit above the bridge it
        // turns Slide on.
        Player.SendMessage("CheckGround");
        Assert.False(anim.GetBool("Slide"));
        Player.transform.position = Scenes.bridge.transform.position + new Vector3(0f, 1f);
        Player.SendMessage("CheckGround");
        Assert.True(anim.GetBool("Slide"));
    }

    [Fact]
    public void G5_CarrotCountsFillsTheBarAndSaves()
    {
        Play();
        Host.Step();
        Touch(Scenes.carrots[0]);
        Host.Step();

        // The counter is split into a "00" pad text and the count text, so one carrot reads as
        // 001.
        Assert.Equal("00" + "1", UI.zero.text + UI.achivedCarrot.text);
        // One of the map's three carrots fills a third of the bar, and the saved total of all
        // carrots becomes 1.
        Assert.Equal(1f / 3f, UI.carrotStatus.fillAmount, 3);
        Assert.Equal(1, PlayerPrefs.GetInt("carrot"));
        Assert.True(Scenes.carrots[0].GetComponent<Animator>().enabled);
        // The Hide message deactivates the carrot.
        Scenes.carrots[0].SendMessage("Hide");
        Assert.False(Scenes.carrots[0].activeSelf);
    }

    [Fact]
    public void G6_CupCountsOnceASecond()
    {
        Play();
        Host.Step();
        Touch(Scenes.cup);
        // A second touch at the same moment is ignored, so the cup count stays at 1.
        Touch(Scenes.cup);
        Assert.Equal(1, Game.cup);
        Assert.Equal("getcup1", UI.cupImage[0].GetComponent<Animator>().state);
        Assert.Equal("cupdisappear", Scenes.cup.GetComponent<Animator>().state);
        // After 1.1 seconds a touch counts again, and the nth cup plays getcupn on cupImage[n -
        // 1].
        Host.Step(1.1f);
        Touch(Scenes.cup);
        Assert.Equal(2, Game.cup);
        Assert.Equal("getcup2", UI.cupImage[1].GetComponent<Animator>().state);

        Scenes.cup.SendMessage("DestroyCup");
        Assert.False(Scenes.cup.activeSelf);
    }

    [Fact]
    public void G7_SpringThrowsThePlayerUp()
    {
        Play();
        Host.Step();
        Touch(Scenes.spring);
        Assert.Equal("Spring", Scenes.spring.GetComponent<Animator>().state);
        // Touching the spring sets the upward speed to 40, well above the 13.5 of a keyed jump.
        Assert.Equal(40f, Player.GetComponent<Rigidbody2D>().velocity.y);

        // PushComplete stops the spring's animator and puts back its rest sprite, Game.springs.
        Scenes.spring.SendMessage("PushComplete");
        Assert.False(Scenes.spring.GetComponent<Animator>().enabled);
        Assert.Same(Game.springs, Scenes.spring.GetComponent<SpriteRenderer>().sprite);
    }

    [Fact]
    public void G8_CheckpointCountsOnceAndShowsItsNotice()
    {
        Play();
        Host.Step();
        PlayerController player = Player.GetComponent<PlayerController>();
        Touch(Scenes.checkPoints[0]);

        // Each checkpoint adds one to the static currentPoint and disables its own collider, so
        // touching it again counts nothing.
        Assert.Equal(1, PlayerController.currentPoint);
        Assert.False(Scenes.checkPoints[0].GetComponent<Collider2D>().enabled);
        Assert.True(player.checkPointNotice.activeSelf);
        Player.SendMessage("NoticeFinish");
        Assert.False(player.checkPointNotice.activeSelf);
    }

    [Fact]
    public void G9_DeathCostsALifeAndRespawnsAtTheLastPoint()
    {
        Play(0, 1);
        Host.Step();
        // The player dies far along at x 50 with no checkpoint passed, so after the 1.1 second
        // wait it is sent back to the map start, and one of three lives is lost.
        Player.transform.position = new Vector3(50f, 0f);
        Hit(Scenes.dead);
        Assert.Equal("2", UI.life.text);
        Host.Step(1.1f);
        // Map 1 starts at x 2.
        Assert.Equal(2f, Player.transform.position.x, 3);

        // Once checkpoint 0 at x 30 is passed, the next death respawns the player there, upright,
        // and lives fall from 2 to 1.
        Touch(Scenes.checkPoints[0]);
        Hit(Scenes.dead);
        Host.Step(1.1f);
        Assert.Equal("1", UI.life.text);
        Assert.Equal(30f, Player.transform.position.x, 3);
        Assert.Equal(0f, Player.transform.eulerAngles.z);
    }

    [Fact]
    public void G10_FinishScoresSavesRecordsAndUnlocksTheNextMap()
    {
        Play();
        Host.Step();
        foreach (GameObject carrot in Scenes.carrots)
        {
            Touch(carrot);
        }
        // Each of the four cups is touched after the 1.1 second wait, so every touch counts.
        for (int i = 0; i < 4; i++)
        {
            Touch(Scenes.cup);
            Host.Step(1.1f);
        }
        // The finish turns the run into a score between 250 and 299.
        Touch(Scenes.finish);

        int score = int.Parse(UI.gameScore.text);
        Assert.InRange(score, 250, 299);
        Assert.Equal(score.ToString(), UI.bestScore.text);
        // With no earlier best, this score becomes the best. Save keys end with the level digit
        // and then the map digit, so best00 is level 0 map 0 and map01 unlocks map 1 of the same
        // level.
        Assert.Equal(score, PlayerPrefs.GetInt("best00"));
        // The cup, life and carrot records are flags that this run sets to 1, since every carrot
        // and four cups were taken and no death occurred.
        Assert.Equal(1, PlayerPrefs.GetInt("cup00"));
        Assert.Equal(1, PlayerPrefs.GetInt("life00"));
        Assert.Equal(1, PlayerPrefs.GetInt("carrot00"));
        Assert.Equal(1, PlayerPrefs.GetInt("map01"));
        Assert.Same(UI.fullCupSpr[1], UI.fullCup.sprite);
        Assert.True(UI.winGame.activeSelf);
        Assert.False(UI.other.activeSelf);

        // The win panel grows to full size within about a second, and then time stops and the
        // other panel appears.
        Host.Step(1.1f);
        Assert.Equal(1f, UI.winGame.transform.localScale.x, 3);
        Assert.Equal(0f, Time.timeScale);
        Assert.True(UI.other.activeSelf);
    }

    [Fact]
    public void G11_NextLoadsTheNextMapOrSpendsARespawn()
    {
        Play();
        Host.Step();
        Touch(Scenes.checkPoints[0]);
        Touch(Scenes.finish);
        Host.Step(1.1f);
        // After a win, Next moves selectedMap to 1 and loads that map, whose two checkpoint
        // markers are laid out again.
        Game.Next();
        Host.Step();
        Host.Step();
        Assert.Equal(1, Menu1.selectedMap);
        Assert.Equal("startgame", Game.anim.state);
        Assert.Equal(2, UI.roadStatus.transform.childCount);

        // One respawn item is saved before Ready, so a later loss can be continued.
        PlayerPrefs.SetInt("itemRespawn", 1);
        Game.gameObject.SendMessage("Ready");
        // The previous map's checkpoint does not count on this one: the respawn is at its start.
        Hit(Scenes.dead);
        Host.Step(1.1f);
        Assert.Equal(2f, Player.transform.position.x, 3);
        Touch(Scenes.checkPoints[0]);
        // Two more deaths make three on this map and use up every life. Next then spends the item,
        // sets its count and text to 0, closes the finish panel and puts the player back at the
        // checkpoint at 30.
        for (int i = 0; i < 2; i++)
        {
            Hit(Scenes.dead);
            Host.Step(1.1f);
        }
        Game.Next();
        Assert.Equal(0, PlayerPrefs.GetInt("itemRespawn"));
        Assert.Equal("0", UI.itemRespawn.text);
        Assert.False(UI.finishGame.activeSelf);
        Assert.Equal(30f, Player.transform.position.x, 3);
    }

    [Fact]
    public void G12_PauseHelpRetryAndBackToMenu()
    {
        Play();
        Host.Step();
        Game.PauseGame();
        Assert.True(Game.pausePanel.activeSelf);
        Assert.Equal(0f, Time.timeScale);
        Game.ResumeGame();
        Assert.False(Game.pausePanel.activeSelf);
        Assert.Equal(1f, Time.timeScale);

        Game.HelpGame();
        Assert.True(Game.help.activeSelf);
        Assert.Equal("helpenter", Game.anim.state);
        Game.CloseHelp();
        Assert.Equal("helpexit", Game.anim.state);

        GameManager first = Game;
        Touch(Scenes.checkPoints[0]);
        // Retry reloads gameplay, so after a step there is a new GameManager and the passed
        // checkpoint is forgotten.
        Game.Retry();
        Host.Step();
        Assert.NotSame(first, Game);
        Assert.Equal(0, PlayerController.currentPoint);
        Assert.Equal(1, Application.loadedLevel);

        // BackToMenu loads scene 0 with the first menu panel shown.
        Game.BackToMenu();
        Host.Step();
        Assert.Equal(0, Application.loadedLevel);
        Assert.True(Menu.menu1.activeSelf);
    }

    [Fact]
    public void G13_ShopFromGameplayOpensOverTheMapSelector()
    {
        // Level 1, map 0.
        Play(1, 0);
        Host.Step();
        // After a win, with a checkpoint passed and time stopped.
        Touch(Scenes.checkPoints[0]);
        Touch(Scenes.finish);
        Host.Step(1.1f);
        // Shop after a win loads the menu scene with the shop open instead of the first panel, and
        // the flag that asks for this is cleared once it has been used.
        Game.Shop();
        Host.Step();

        Assert.Equal(0, Application.loadedLevel);
        Assert.True(Menu.shop.activeSelf);
        Assert.False(Menu.menu1.activeSelf);
        Assert.False(GameManager.loadShopFromGamePlay);
        // Leaving that shop goes to level 1's map selector, where the win has unlocked map 1 but
        // not map 2. The player's static finish and checkpoint state are reset.
        Menu.BackFromShop();
        Assert.True(Menu.menu3.activeSelf);
        Assert.False(Menu.mapLock[1].activeSelf);
        Assert.True(Menu.mapLock[2].activeSelf);
        Assert.False(PlayerController.finish);
        Assert.Equal(0, PlayerController.currentPoint);
        // From the map selector the menu slides back to the first panel within 1.1 seconds.
        Menu.BackFromMapSelector();
        Host.Step(1.1f);
        Assert.True(Menu.menu1.activeSelf);
    }

    [Fact]
    public void G14_ItemsLastTenSecondsAndTheCheckpointItemUsesTheSelectedMap()
    {
        PlayerPrefs.SetInt("itemFlash", 1);
        PlayerPrefs.SetInt("itemMagnet", 1);
        PlayerPrefs.SetInt("itemCheckPoint", 2);
        Play(0, 1);
        Host.Step();

        Game.MagnetItem();
        Host.Step(0.3f);
        // Within 0.3 seconds the magnet draws carrots[0] to the player at x 2, while carrots[1]
        // stays exactly at x 12. The one saved magnet item is spent.
        Assert.Equal(2f, Scenes.carrots[0].transform.position.x, 1);
        Assert.Equal(12f, Scenes.carrots[1].transform.position.x);
        Assert.Equal(0, PlayerPrefs.GetInt("itemMagnet"));

        // A flash 5 seconds into the magnet: each ends 10 seconds after its own start.
        Host.Step(4.7f);
        Game.FlashItem();
        Assert.True(Game.flash.activeSelf);
        Assert.Equal("0", UI.itemFlash.text);
        // At 10.1 seconds the magnet, which began at 0, has ended, while the flash, which began at
        // 5, has 4.9 seconds left. At 15.1 seconds the flash has ended too.
        Host.Step(5.1f);
        Assert.False(Game.useMagnet);
        Assert.True(Game.flash.activeSelf);
        Host.Step(5f);
        Assert.False(Game.flash.activeSelf);

        // Map 1's checkpoints stand at 30 and 60.
        Game.CheckPointItem();
        Game.CheckPointItem();
        // Each use moves the player to the next checkpoint: the first takes it to 30, the second
        // to 60, and both saved items are spent.
        Assert.Equal(60f, Player.transform.position.x, 3);
        Assert.Equal("0", UI.itemCheckPoint.text);
    }

    #endregion

    #region Rules

    [Fact]
    public void TheLastLifeShowsTheLosePanelWithTheRespawnCount()
    {
        // Two respawn items are saved, but none is used until Next is called.
        PlayerPrefs.SetInt("itemRespawn", 2);
        Play(0, 1);
        Host.Step();
        for (int i = 0; i < 3; i++)
        {
            Assert.False(UI.loseGame.activeSelf);
            Hit(Scenes.dead);
            Host.Step(1.1f);
        }
        Assert.Equal("0", UI.life.text);
        // On the third death lives reach 0, and the lose panel with the respawn count replaces the
        // score.
        Assert.True(UI.finishGame.activeSelf && UI.loseGame.activeSelf && UI.totalRespawn.activeSelf);
        Assert.False(UI.score.activeSelf);
        Assert.Equal("2", UI.itemRespawn.text);
        // A respawn item goes on from map 1's start, at x 2.
        Game.Next();
        Assert.Equal(2f, Player.transform.position.x, 3);
    }

    [Fact]
    public void ALowerScoreKeepsTheBest()
    {
        PlayerPrefs.SetInt("best00", 299);
        Play();
        Host.Step();
        // A run with no carrots or cups does not beat the saved 299, which stays as both the shown
        // and the saved best.
        Touch(Scenes.finish);
        Assert.Equal("299", UI.bestScore.text);
        Assert.Equal(299, PlayerPrefs.GetInt("best00"));
    }

    [Fact]
    public void FinishingMapNineUnlocksTheNextLevelWhereNextGoes()
    {
        Play(0, 9);
        Host.Step();
        Touch(Scenes.finish);
        // Finishing map 9 of level 0 unlocks level 1 and its map 0, under the keys level1 and
        // map10.
        Assert.Equal(1, PlayerPrefs.GetInt("level1"));
        Assert.Equal(1, PlayerPrefs.GetInt("map10"));

        Host.Step(1.1f);
        // Next then moves on to level 1 map 0 and plays that level's game music, gameBg[1].
        Game.Next();
        Host.Step();
        Assert.Equal(1, Menu1.selectedLevel);
        Assert.Equal(0, Menu1.selectedMap);
        Assert.Same(AudioManager.audioManager.gameBg[1], AudioManager.audioManager.audioMan.clip);
    }

    [Fact]
    public void ItemsWithNoneLeftDoNothing()
    {
        Play();
        Host.Step();
        // With no items saved, each item call leaves its effect off, the checkpoint count at 0 and
        // the player at x 0.
        Game.FlashItem();
        Game.MagnetItem();
        Game.CheckPointItem();
        Assert.False(Game.flash.activeSelf);
        Assert.False(Game.useMagnet);
        Assert.Equal(0, PlayerController.currentPoint);
        Assert.Equal(0f, Player.transform.position.x);

        for (int i = 0; i < 3; i++)
        {
            Hit(Scenes.dead);
            Host.Step(1.1f);
        }
        // After three deaths with no respawn item, Next leaves the finish panel up and the saved
        // count at 0.
        Game.Next();
        Assert.True(UI.finishGame.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("itemRespawn"));
    }

    #endregion
}
