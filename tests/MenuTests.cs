/*
 * Drives the main menu through the World base class, whose Menu object exposes the menu panels,
 * the level and map selectors and the shop. Tests call the button methods directly, use Host.Step
 * to let the timed slides finish, and then read panel visibility, sprites, texts and PlayerPrefs.
 * The shop tests also Play a map afterwards to check that purchases reach gameplay. Save keys add
 * the level digit and then the map digit to a record name, so best01 is map 1 of level 0.
 */
using UnityEngine;
using Xunit;

public class MenuTests : World
{
    #region Jobs

    [Fact]
    public void M1_MenuShowsTheSavesAndKeepsOneAudioManager()
    {
        AudioManager first = AudioManager.audioManager;
        // A saved total of 42 carrots and an unlock for level 2 must show once the menu scene
        // reloads.
        PlayerPrefs.SetInt("carrot", 42);
        PlayerPrefs.SetInt("level2", 1);
        Application.LoadLevel("Mainmenu");
        Host.Step();

        Assert.Equal("42", Menu.totalCarrot.text);
        // Level 0 is open without any save, level 1 has no key and stays locked, and level 2 is
        // opened by its key.
        Assert.False(Menu.levelLock[0].activeSelf);
        Assert.True(Menu.levelLock[1].activeSelf);
        Assert.False(Menu.levelLock[2].activeSelf);
        // Map labels count from 1, so index 9 reads "10".
        Assert.Equal("10", Menu.mapNumber[9].text);
        // Reloading the menu keeps the first AudioManager as the shared instance, still playing
        // looped menu music.
        Assert.Same(first, AudioManager.audioManager);
        Assert.Same(first.menuBg, first.audioMan.clip);
        Assert.True(first.audioMan.isPlaying && first.audioMan.loop);
    }

    [Fact]
    public void M2_StartSlidesToTheLevelSelectorAndBack()
    {
        // StartGame hides the first panel at once. The background slide and the level selector
        // follow within 1.1 seconds, and the inner panel then scales to full size within another
        // 1.1 seconds.
        Menu.StartGame();
        Assert.False(Menu.menu1.activeSelf);
        Assert.True(Menu.totalCarrotHave.activeSelf);
        Host.Step(1.1f);
        Assert.Equal(-5.7f, Menu.backGround.transform.position.y, 3);
        Assert.True(Menu.menu2.activeSelf);
        Host.Step(1.1f);
        Assert.Equal(1f, Menu.menu21.transform.localScale.x, 3);

        // Going back hides both panels while the background slides from y -5.7 to 5.7, and the
        // first panel shows only when the slide ends.
        Menu.BackFromMapSelector();
        Assert.False(Menu.menu2.activeSelf);
        Assert.False(Menu.menu1.activeSelf);
        Host.Step(1.1f);
        Assert.Equal(5.7f, Menu.backGround.transform.position.y, 3);
        Assert.True(Menu.menu1.activeSelf);
    }

    [Fact]
    public void M3_LevelChoiceShowsTheSavedMapLocks()
    {
        // map01 unlocks map 1 of level 0, and map 2 has no key, so it stays locked. The switch to
        // the map selector happens with no step.
        PlayerPrefs.SetInt("map01", 1);
        Menu.LevelSelect(0);
        Assert.False(Menu.menu2.activeSelf);
        Assert.True(Menu.menu3.activeSelf);
        Assert.True(Menu.mapInfo[1].activeSelf);
        Assert.False(Menu.mapLock[1].activeSelf);
        Assert.True(Menu.mapLock[2].activeSelf);

        Menu.BackFromLevelSelector();
        Assert.True(Menu.menu2.activeSelf);
        Assert.False(Menu.menu3.activeSelf);
    }

    [Fact]
    public void M4_MapRecordsRefreshEachTimeTheMapSelectorOpens()
    {
        // Records for map 1 are read each time LevelSelect opens the selector. Each saved flag of
        // 0 or 1 picks the sprite at that index, so with no life01 the life record shows sprite 0.
        PlayerPrefs.SetInt("best01", 270);
        PlayerPrefs.SetInt("cup01", 1);
        PlayerPrefs.SetInt("carrot01", 1);
        Menu.LevelSelect(0);
        Assert.Equal("270", Menu.bestScore[1].text);
        Assert.Same(Menu.cupRecodeSpr[1], Menu.cupRecord[1].sprite);
        Assert.Same(Menu.lifeRecodeSpr[0], Menu.lifeRecode[1].sprite);
        Assert.Same(Menu.carrotCollectRecodeSpr[1], Menu.carrotCollectRecode[1].sprite);

        Menu.BackFromLevelSelector();
        // The changed saves, a best of 280 and a life record, appear after reopening the selector,
        // with no scene reload.
        PlayerPrefs.SetInt("best01", 280);
        PlayerPrefs.SetInt("life01", 1);
        Menu.LevelSelect(0);
        Assert.Equal("280", Menu.bestScore[1].text);
        Assert.Same(Menu.lifeRecodeSpr[1], Menu.lifeRecode[1].sprite);
    }

    [Fact]
    public void M5_MapChoiceStopsTheMusicAndLoadsGameplay()
    {
        Menu.LevelSelect(0);
        // Choosing an open map stops the menu music at once and loads gameplay, scene 1, on the
        // next step.
        Menu.MapSelect(0);
        Assert.False(AudioManager.audioManager.audioMan.isPlaying);
        Host.Step();
        Assert.Equal(1, Application.loadedLevel);
        Assert.NotNull(GameManager._gameManager);
    }

    [Fact]
    public void M6_ShopReturnsToWhereItWasOpened()
    {
        Menu.StartGame();
        Host.Step(1.1f);
        // Shop(0) is opened from the level selector and returns to it.
        Menu.Shop(0);
        Assert.True(Menu.shop.activeSelf);
        Assert.False(Menu.menu2.activeSelf);
        Menu.BackFromShop();
        Assert.False(Menu.shop.activeSelf);
        Assert.True(Menu.menu2.activeSelf);

        Menu.LevelSelect(0);
        // Shop(1) is opened from the map selector and returns to it, leaving the level selector
        // hidden.
        Menu.Shop(1);
        Assert.False(Menu.menu3.activeSelf);
        Menu.BackFromShop();
        Assert.True(Menu.menu3.activeSelf);
        Assert.False(Menu.menu2.activeSelf);
    }

    [Fact]
    public void M7_ShopTabShowsItsPanelInWhite()
    {
        Menu.Shop(0);
        Shop shop = Menu.shop.GetComponent<Shop>();
        // Choosing tab 1 shows only its panel and paints its button and label white, while tab 0
        // turns grey.
        shop.SelectBtn(1);
        Assert.True(shop.shopPanel[1].activeSelf);
        Assert.False(shop.shopPanel[0].activeSelf);
        Assert.Same(shop.whiteImg, shop.optionBtn[1].sprite);
        Assert.Same(shop.whiteText[1], shop.optionText[1].sprite);
        Assert.Same(shop.greyImg, shop.optionBtn[0].sprite);
        Assert.Same(shop.greyText[0], shop.optionText[0].sprite);
    }

    [Fact]
    public void M8_BoughtBunnyIsSelectedAndDressesThePlayer()
    {
        // Bunny 2 costs 2000, so 2010 carrots leave 10 after buying it. Before the purchase, bunny
        // 0 is the selected one.
        PlayerPrefs.SetInt("carrot", 2010);
        Menu.Shop(0);
        Shop shop = Menu.shop.GetComponent<Shop>();
        Assert.Same(shop.selected, shop.buyBtn[0].sprite);
        shop.BuyBunny(2);
        Assert.Equal("10", Menu.totalCarrot.text);
        Assert.Equal(1, PlayerPrefs.GetInt("bunny2"));
        Assert.False(shop.price[2].activeSelf);
        Assert.Same(shop.selectText, shop.selectStatus[2].sprite);

        // BuyBunny on a bunny already owned selects it instead: the choice is saved as 2, its
        // button shows as selected and bunny 0's button goes back to select.
        shop.BuyBunny(2);
        Assert.Equal(2, PlayerPrefs.GetInt("bunny"));
        Assert.Same(shop.selected, shop.buyBtn[2].sprite);
        Assert.Same(shop.select, shop.buyBtn[0].sprite);

        Menu.BackFromShop();
        // A map played afterwards dresses the player in bunny 2's sprites.
        Play();
        PlayerController player = Player.GetComponent<PlayerController>();
        Assert.Same(player.bunnyBody[2], player.body.sprite);
        Assert.Same(player.bunnyLeftLeg[2], player.leftLeg.sprite);
    }

    [Fact]
    public void M9_PowerUpsAreBoughtAndCountedInGameplay()
    {
        // The four power-ups cost 1200 together, so buying one of each leaves 0 carrots.
        PlayerPrefs.SetInt("carrot", 1200);
        Menu.Shop(0);
        Shop shop = Menu.shop.GetComponent<Shop>();
        for (int i = 0; i < 4; i++)
        {
            shop.BuyPowerups(i);
        }
        Assert.Equal("0", Menu.totalCarrot.text);
        Assert.Equal(1, PlayerPrefs.GetInt("itemRespawn"));

        Menu.BackFromShop();
        Play();
        // Each bought power-up shows a count of 1 on its gameplay counter.
        Assert.Equal("1", UI.itemFlash.text);
        Assert.Equal("1", UI.itemMagnet.text);
        Assert.Equal("1", UI.itemCheckPoint.text);
    }

    [Fact]
    public void M10_SettingsOpenAndCloseWithTheirAnimations()
    {
        GameSetting setting = Scenes.setting;
        // Each ShowSetting call followed by the ShowSettingOption message toggles the options: the
        // first pair opens them with the SettingBtn state, and the second closes them with
        // Setting1Btn.
        setting.ShowSetting();
        setting.gameObject.SendMessage("ShowSettingOption");
        Assert.Equal("SettingBtn", setting.GetComponent<Animator>().state);
        Assert.True(setting.setiingOption.activeSelf);

        setting.ShowSetting();
        setting.gameObject.SendMessage("ShowSettingOption");
        Assert.Equal("Setting1Btn", setting.GetComponent<Animator>().state);
        Assert.False(setting.setiingOption.activeSelf);
    }

    [Fact]
    public void M11_MusicAndSoundMuteAndUnmute()
    {
        AudioManager audio = AudioManager.audioManager;
        // Index 0 toggles music mute and its button sprite. Unmuting also restores the menu music
        // as the clip, replacing the gameBg[0] set just before.
        audio.MusicAndSound(0);
        Assert.True(audio.audioMan.mute);
        Assert.Same(Menu.musicSpr[1], Menu.musicBtn.sprite);
        audio.audioMan.clip = audio.gameBg[0];
        audio.MusicAndSound(0);
        Assert.False(audio.audioMan.mute);
        Assert.Same(Menu.musicSpr[0], Menu.musicBtn.sprite);
        Assert.Same(audio.menuBg, audio.audioMan.clip);

        // Index 1 does the same for the sound source, audioMan1, and the sound button.
        audio.MusicAndSound(1);
        Assert.True(audio.audioMan1.mute);
        Assert.Same(Menu.soundSpr[1], Menu.soundBtn.sprite);
        audio.MusicAndSound(1);
        Assert.False(audio.audioMan1.mute);
        Assert.Same(Menu.soundSpr[0], Menu.soundBtn.sprite);
    }

    #endregion

    #region Rules

    [Fact]
    public void ALockedLevelOrMapDoesNothing()
    {
        Menu.StartGame();
        Host.Step(1.1f);
        // Level 1 has no unlock key, so choosing it leaves the level selector open.
        Menu.LevelSelect(1);
        Assert.True(Menu.menu2.activeSelf);
        Assert.False(Menu.menu3.activeSelf);

        Menu.LevelSelect(0);
        // Map 1 of level 0 is locked, so choosing it loads nothing and leaves the music playing.
        Menu.MapSelect(1);
        Host.Step();
        Assert.Equal(0, Application.loadedLevel);
        Assert.True(AudioManager.audioManager.audioMan.isPlaying);
    }

    [Fact]
    public void TooFewCarrotsShowThePanelAndSpendNothing()
    {
        // With only 9 carrots, both bunny 1 and power-up 2 cost too much: panel 2 opens each time,
        // and no item is saved and no carrot is spent.
        PlayerPrefs.SetInt("carrot", 9);
        Menu.Shop(0);
        Shop shop = Menu.shop.GetComponent<Shop>();
        shop.BuyBunny(1);
        Assert.True(shop.shopPanel[2].activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("bunny1"));

        shop.shopPanel[2].SetActive(false);
        shop.BuyPowerups(2);
        Assert.True(shop.shopPanel[2].activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("itemMagnet"));
        Assert.Equal(9, PlayerPrefs.GetInt("carrot"));
    }

    #endregion
}
