/*
 * Drives the menu's GuiManager through its public buttons and checks the panels, texts and
 * PlayerPrefs keys that each one leaves. Every test starts from the base class's fresh menu. Load
 * with key pairs stores progress before reloading, so the menu's start code reads it. Scene
 * changes and delays are checked by playing frames with Host.Play. Calls that only log, such as
 * opening a link, are caught with Logged.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void MenuOpensWithStoredProgress()
    {
        // The asserts expect GotolevelScreen 2 to open panel 1 and to be stored back as 1.
        Load(0, ("GotolevelScreen", 2), ("Medal", 7), ("totalCash", 900), ("unlocksublevel", 1), ("Medal1", 3), ("PlayedOnce", 2));
        Assert.Equal(1, Gui.currentpanel);
        Assert.Equal(1, Pref("GotolevelScreen"));
        Assert.Single(Gui.loadingImages, image => image.activeSelf);
        Assert.Equal(new[] { "Version : 1.0", "Quick start  ", "7", "900", "900" },
            new[] { Gui.Appversion, Gui.levelText, Gui.medalText, Gui.totalCointText, Gui.totalCoinGunText }.Select(t => t.text));
        Assert.False(Gui.controlManager.activeSelf);
        // With unlocksublevel 1, two buttons are expected to be open, one more than the stored
        // count.
        Assert.Equal(new[] { true, true, false, false, false }, Gui.SublevelButtons.Select(b => b.GetComponent<Button>().interactable));
        Assert.Same(Gui.star3, Gui.Medals[0].sprite);
        Assert.True(Gui.rateUsPanel.activeSelf);
    }

    [Fact]
    public void NavigationOpensEachPanel()
    {
        Load(0, ("missionunlock", 3));
        Gui.PlayGame();
        Assert.Equal(1, Gui.currentpanel);
        Assert.False(Gui.fence.activeSelf || Gui.stadingPlayer.activeSelf);
        // With missionunlock 3, the locks at indexes 1 and 2 are expected hidden, while 0 and 3
        // stay shown.
        Assert.Equal(new[] { true, false, false, true }, Gui.missionLocks.Take(4).Select(l => l.activeSelf));
        // Each click must leave exactly one panel shown, its own. GunPanel comes twice to check
        // that it reopens after ModeSelectLevel has switched away.
        foreach (var (click, panel) in new (Action, int)[] { (Gui.GunPanel, 9), (Gui.LocationPanel, 10), (Gui.EnemyDetail, 11),
            (Gui.MedalDetails, 12), (Gui.AboutUs, 7), (Gui.settings, 16), (Gui.OnQuit, 8), (Gui.ModeSelectLevel, 1), (Gui.GunPanel, 9), (Gui.Chapterpanel, 1) })
        {
            click();
            Assert.Equal(panel, Gui.currentpanel);
            Assert.Single(Gui.uiPanels, p => p.activeSelf);
            Assert.True(Gui.uiPanels[panel].activeSelf);
        }
        for (var chapter = 1; chapter <= 3; chapter++)
        {
            Gui.selectchapter(chapter);
            Assert.Equal(12 + chapter, Gui.currentpanel);
            Assert.Equal(chapter, Pref("ChapterNO"));
        }
        Gui.OnQuitNo();
        Assert.Equal(0, Gui.currentpanel);
        // PlayGame hid the fence and the standing player, and OnQuitNo is expected to show them
        // again.
        Assert.True(Gui.fence.activeSelf && Gui.stadingPlayer.activeSelf);
        Gui.BackToMainMenu();
        Assert.False(Gui.gunPanel.activeSelf);
        Assert.True(Gui.mainMenuPanel.activeSelf);
    }

    [Fact]
    public void NotesShowOneDescriptionWithinTheFirstThree()
    {
        Gui.EnemyDetailSwitch(1);
        Gui.EnemyDetailSwitch(1);
        Gui.EnemyDetailSwitch(1);
        // From description 0, three steps forward stop at 2 rather than wrapping, which would end
        // on 0.
        Assert.Equal(new[] { false, false, true }, Gui.EnemyDiscription.Select(d => d.activeSelf));
        Gui.LocationDetailSwitch(1);
        Gui.LocationDetailSwitch(-1);
        Gui.LocationDetailSwitch(-1);
        Assert.Equal(new[] { true, false, false }, Gui.LoactionDiscription.Select(d => d.activeSelf));
    }

    [Fact]
    public void GunShopSellsGunsInOrderForCash()
    {
        Load(0, ("totalCash", 1500));
        Gui.GunDetailSwitch(1);
        Assert.Equal("1000", Gui.gunPriceText.text);
        Assert.Equal(new[] { 0.3f, 0.41f, 0.25f }, new[] { Gui.Damage, Gui.Accuracy, Gui.Range }.Select(i => i.fillAmount));
        Assert.True(Gui.buyBtn.activeSelf && !Gui.selectBtn.activeSelf);
        Gui.GunBuy();
        // 1500 less 1000 leaves 500, and the unlock count becomes 1.
        Assert.Equal((500, 1), (Pref("totalCash"), Pref("totalUnlockGun")));
        Assert.Equal("500", Gui.totalCointText.text);
        Assert.Equal("500", Gui.totalCoinGunText.text);
        Assert.True(Gui.selectBtn.activeSelf && !Gui.buyBtn.activeSelf);
        Gui.GunSelect();
        Assert.Equal(1, Pref("gunSelectedIndex"));
        Assert.Equal(1, Gui.currentpanel);

        // The next gun costs more than is left: nothing is bought.
        Gui.GunDetailSwitch(1);
        Gui.GunBuy();
        Assert.Equal((500, 1), (Pref("totalCash"), Pref("totalUnlockGun")));
        Assert.True(Gui.buyBtn.activeSelf);

        // Skipping ahead to the last gun unlocks it, and the guns before it.
        PlayerPrefs.SetInt("totalCash", 3000);
        // From gun 2 this moves to gun 3, priced 3000, so the purchase spends all the cash.
        Gui.GunDetailSwitch(1);
        Gui.GunBuy();
        Gui.GunDetailSwitch(-1);
        Gui.GunDetailSwitch(1);
        Assert.Equal((0, 3), (Pref("totalCash"), Pref("totalUnlockGun")));
        Assert.True(Gui.selectBtn.activeSelf && !Gui.buyBtn.activeSelf);
    }

    [Fact]
    public void ChoosingALevelLoadsTheMissionAfterThreeSeconds()
    {
        Gui.SelectLevel(4);
        Gui.MissionSelection(2);
        Assert.Equal((4, 2), (Pref("CurrentLevel"), Pref("MISSIONNUMBER")));
        Assert.Equal(6, Gui.currentpanel);
        // 2.9 seconds is about 145 frames of 0.02. The load is expected between 2.9 and 3.1
        // seconds of play.
        Host.Play(2.9f);
        Assert.Equal(0, Scene);
        Host.Play(0.2f);
        Assert.Equal(1, Scene);
        Assert.Equal(2, Pref("MISSIONNUMBER"));

        // Back at the menu, QuickStart is expected to load the mission on the same three-second
        // delay.
        Gui.mainMenu();
        Host.Play(0.04f);
        Gui.QuickStart();
        Host.Play(3.1f);
        Assert.Equal(1, Scene);
    }

    [Fact]
    public void LevelProgressUnlocksButtonsAndShowsStars()
    {
        Load(0, ("CurrentLevel", 7), ("unlocksublevel", 6), ("unlocksublevel2", 1), ("Medal2", 2));
        Gui.UnlockNextSubLevel();
        // CurrentLevel 7 follows the stored 6, so the counter moves to 7, 500 cash is paid and the
        // chapter 2 counter steps from 1 to 2.
        Assert.Equal((7, 500, 2), (Pref("unlocksublevel"), Pref("totalCash"), Pref("unlocksublevel2")));
        Gui.ResetSubLevelButtons();
        Assert.Equal(new[] { true, true, true, false, false }, Gui.SublevelButtons2.Select(b => b.GetComponent<Button>().interactable));
        Gui.levelButtons[2].GetComponent<Button>().interactable = false;
        Gui.ResetLevelButtons();
        Assert.True(Gui.levelButtons[2].GetComponent<Button>().interactable);
        Gui.setMedals();
        Assert.Same(Gui.star2, Gui.Medals[1].sprite);

        // The level counter opens a new level only at 5 and 10 sublevels.
        foreach (var (sublevels, levels) in new[] { (7, 0), (5, 1), (10, 2) })
        {
            // The passes run in order and unlocklevel is not reset between them: 7 leaves it at 0,
            // 5 raises it to 1 and 10 to 2.
            PlayerPrefs.SetInt("unlocksublevel", sublevels);
            Gui.UnlockNextLevel();
            Assert.Equal(levels, Pref("unlocklevel"));
        }
    }

    [Fact]
    public void SubLevelCashOnlyForTheNextLevelAndChapterCountersMove()
    {
        Load(0, ("CurrentLevel", 3), ("unlocksublevel", 6));
        // Level 3 is not the one after the stored 6, so nothing moves and no cash is paid.
        Gui.UnlockNextSubLevel();
        Assert.Equal((6, 0), (Pref("unlocksublevel"), Pref("totalCash")));
        PlayerPrefs.SetInt("CurrentLevel", 12);
        PlayerPrefs.SetInt("unlocksublevel3", 1);
        // Level 12 moves only the chapter 3 counter, from 1 to 2, paying no cash and leaving
        // chapter 2 at 0.
        Gui.UnlockNextSubLevel();
        Assert.Equal((2, 0, 0), (Pref("unlocksublevel3"), Pref("unlocksublevel2"), Pref("totalCash")));
    }

    [Fact]
    public void RateMoreGamesAndQuit()
    {
        Load(0, ("PlayedOnce", 2));
        Assert.Contains("OpenURL", Logged(Gui.RateUs));
        Assert.False(Gui.rateUsPanel.activeSelf);
        Assert.Equal((7, -20), (Pref("rated"), Pref("PlayedOnce")));
        Gui.LaterRATE();
        Assert.Equal(-3, Pref("PlayedOnce"));
        Assert.Contains("OpenURL", Logged(Gui.OnmoreApps));
        Assert.Contains("OpenURL", Logged(Gui.Moregames));
        var quit = false;
        Action quitting = () => quit = true;
        // Application.quitting is static and outlives the test, so the handler is removed again
        // before the assert.
        Application.quitting += quitting;
        Gui.OnQuitYes();
        Application.quitting -= quitting;
        Assert.True(quit);
    }
}
