/*
 * Plays each feature of the game end to end through Game.Launch and Game.Play, then checks what a
 * player would meet as printed lines, text fields, shown objects and saved values. Save data
 * outlives a launch only when two Launch calls get the same temporary file, since PlayerPrefs.Open
 * clears memory and reads only that file. Waits are given in seconds, so an asserted timing is a
 * window between two waits rather than an exact instant.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;
using static Game;

// One test a feature of the game, played through the start's scenes and commands.
public class FeatureTests
{
    [Fact]
    public void Launch_SignsUpShowsIdAndVersion_ThenALaterStartChecksTheSameId()
    {
        string prefs = Path.GetTempFileName();
        Launch(prefs);
        string id = Garvevik.SaveDataManager.user_id;
        Assert.Matches(new Regex(@"^\d{9}$"), id);
        // For an id such as 123456789 the viewer must read "ID: 123 456 789", three groups of
        // three digits.
        Assert.Equal($"ID: {id.Substring(0, 3)} {id.Substring(3, 3)} {id.Substring(6, 3)}", Text("TitleUIManager.idViewer"));
        Assert.Equal("Ver: 1.0.0", Text("TitleUIManager.versionViewer"));
        Assert.False(Shown("dominoServerManager.maintenanceCanvas"));

        // Open drops the values in memory and rereads only the file, so the id survives this
        // second launch only if the first one saved it there.
        Launch(prefs);
        Assert.True(Printed("[log] uid=" + id));
        Assert.Equal(id, Garvevik.SaveDataManager.user_id);
    }

    [Fact]
    public void Launch_WithTheServerUnreachable_ShowsMaintenanceUntilItsButtonClosesIt()
    {
        // Cleared in finally even when Launch fails, since the tests share the process and run one
        // at a time.
        Environment.SetEnvironmentVariable("DOMINO_SERVER", "offline");
        try { Launch(); }
        finally { Environment.SetEnvironmentVariable("DOMINO_SERVER", null); }
        Assert.True(Shown("dominoServerManager.maintenanceCanvas"));
        Assert.Equal("インターネットに接続できませんでした。", Text("dominoServerManager.resultMassage"));
        // With no answer from the server no id was given, so the viewer stays empty.
        Assert.Equal("", Text("TitleUIManager.idViewer"));
        Play("click dominoServerManager.Modoru");
        Assert.False(Shown("dominoServerManager.maintenanceCanvas"));
    }

    [Fact]
    public void TitleStart_AppliesSavedMute_PlaysBgmAfterHalfASecond_AndShowsAdsUntilLeft()
    {
        string prefs = Path.GetTempFileName();
        // Open reads this line as the key Mute holding the text 1 before the title scene starts.
        File.WriteAllText(prefs, "Mute=1\n");
        Launch(prefs);
        string id = Garvevik.SaveDataManager.user_id;
        Assert.True(Printed("[ad] conversion sent for viewer " + id) && Printed("[ad] session sent"));
        Assert.True(Printed("[ad] BANNER ad shown TOP") && Printed("[ad] POPUP ad shown"));
        // Launch already waited 0.1 s, so nothing has played 0.4 s after Title loads; the next 0.2
        // s brings the total to 0.6 s, within which the music must start, and its (muted) suffix
        // shows the saved setting reached the source.
        Play("wait 0.3");
        Assert.False(Printed("[sound] SampleSoundManager.bgmSource: BGM0 (loop) (muted)"));
        Play("wait 0.2");
        Assert.True(Printed("[sound] SampleSoundManager.bgmSource: BGM0 (loop) (muted)"));
        Play("load StageSelect");
        Assert.True(Printed("[ad] BANNER ad removed"));
    }

    [Fact]
    public void GameStart_TouchesTheImage_PlaysTheTransition_ThenLoadsStageSelect()
    {
        Launch();
        Play("click TitleUIManager.gameStartBtn", "click TitleUIManager.titleLogoBtn");
        Assert.True(Printed("[animator] GameStartImage: isTouched = True"));
        // Two buttons were clicked but the transition must print exactly once, so the second click
        // may not start it again.
        Assert.Single(Engine.printed, "[transition] TitleManager.transition plays");
        Play("wait 1");
        Assert.Equal("StageSelect", Application.loadedLevelName);
    }

    [Fact]
    public void Option_SoundOffSavesMuteAndMutes_AndTheNextStartKeepsIt()
    {
        string prefs = Path.GetTempFileName();
        Launch(prefs);
        // The half-second wait lets the popup open before its button is pressed.
        Play("click TitleUIManager.optionBtn", "wait 0.5", "click OptionPopUpManager.soundOffBtn");
        Assert.True(Get<AudioSource>("SampleSoundManager.seSource").mute);
        Play("click OptionPopUpManager.closeBtn");
        Assert.False(Shown("OptionPopUpManager.popUpGuard"));

        Launch(prefs);
        Assert.True(Garvevik.SoundManager.IsMute);
        Play("click TitleUIManager.optionBtn", "wait 0.5", "click OptionPopUpManager.soundOnBtn");
        // With a default of 1, reading 0 proves the value was written rather than missing.
        Assert.Equal(0, PlayerPrefs.GetInt("Mute", 1));
        Assert.False(Get<AudioSource>("SampleSoundManager.bgmSource").mute);
    }

    [Fact]
    public void Zukan_OpensOnPageOne_WrapsBothWays_AndClosingRunsTimeAgain()
    {
        Launch();
        Play("click TitleUIManager.zukanBtn");
        Assert.Equal("ずかんNo.01", Text("ZukanPopUpManager.zukanNo"));
        Assert.Equal("玉ドミノ", Text("ZukanPopUpManager.dominoName"));
        Assert.StartsWith("0-0の目", Text("ZukanPopUpManager.description"));
        // The name is the whole resource path because the stub Resources names what it loads by
        // the path given.
        Assert.Equal("Textures/Zukan/1", Get<UnityEngine.UI.RawImage>("ZukanPopUpManager.dominoImage").texture.name);
        Assert.Equal(0f, Time.timeScale);
        // Going back from page 1 wraps to the last page, 28, and going forward from 28 wraps to
        // page 1.
        Play("click ZukanPopUpManager.modoruBtn");
        Assert.Equal("ずかんNo.28", Text("ZukanPopUpManager.zukanNo"));
        Assert.Equal("魔王ドミノ", Text("ZukanPopUpManager.dominoName"));
        Play("click ZukanPopUpManager.susumuBtn");
        Assert.Equal("ずかんNo.01", Text("ZukanPopUpManager.zukanNo"));
        // 0.3 s after closing, time runs again and the popup has shrunk to zero width.
        Play("click ZukanPopUpManager.closeBtn", "wait 0.3");
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(0f, Object("ZukanPopUpManager.zukanPopUp").transform.localScale.x);
    }

    [Fact]
    public void SignIn_HidesItsButton_AndReReportsOnlyAchievementsSavedAsOne()
    {
        Launch();
        // Achievement 3 is saved as 1 and achievement 4 as 2; only the one saved as 1 may be
        // reported again, at 100%.
        Garvevik.SaveDataManager.SetInt("Achievement_3", 1);
        Garvevik.SaveDataManager.SetInt("Achievement_4", 2);
        Assert.True(Shown("TitleUIManager.googlePlusBtn"));
        Play("click TitleUIManager.googlePlusBtn");
        Assert.False(Shown("TitleUIManager.googlePlusBtn"));
        // Counts all achievement lines, so a report for achievement 4 would also fail here.
        Assert.Single(Engine.printed, l => l.StartsWith("[social] achievement_"));
        Assert.True(Printed("[social] achievement_3 reported at 100%"));
    }

    [Fact]
    public void Achievements_SignInFirstWhenSignedOut_ThenShowThem()
    {
        Launch();
        Play("click TitleUIManager.achievementBtn");
        // The exact list fixes the order as well: sign-in prints before the achievement list.
        Assert.Equal(new[] { "[social] signed in", "[social] achievements: none" }, Engine.printed.FindAll(l => l.StartsWith("[social]")));
    }

    [Fact]
    public void QuitDialog_EscapeOpens_NoCloses_YesQuitsAfterHalfASecond()
    {
        Launch();
        Play("key Escape", "wait 0.5");
        Assert.True(Shown("GameEndPopUpManager.popUpGuard"));
        Play("click GameEndPopUpManager.noBtn", "wait 0.3");
        Assert.False(Shown("GameEndPopUpManager.popUpGuard"));
        // A y scale of 0 shows the closing animation ended within the 0.3 s.
        Assert.Equal(0f, Object("GameEndPopUpManager.gameEndPopUp").transform.localScale.y);
        // After Yes the app has not quit at 0.4 s but has by 0.5 s, so quitting lands in between.
        Play("key Escape", "wait 0.5", "click GameEndPopUpManager.yesBtn", "wait 0.4");
        Assert.False(Engine.quit);
        Play("wait 0.1");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void BackKey_GoesBackFromEachScene_AndOnlyBuzzesWhileAPopupIsOpen()
    {
        Launch();
        // Escape goes one step back in each scene: StageSelect to Title, then OP to StageSelect.
        Play("load StageSelect", "key Escape");
        Assert.Equal("Title", Application.loadedLevelName);
        Assert.True(Printed("[sound] SampleSoundManager.seSource: BACK"));
        Play("load OP", "key Escape");
        Assert.Equal("StageSelect", Application.loadedLevelName);
        // On stage 5 with the hint popup open, Escape only plays the error sound and opens no
        // title-back popup.
        Play("load 5", "click HintBtn", "key Escape");
        Assert.True(Printed("[sound] SampleSoundManager.seSource: ERROR_2"));
        Assert.False(Shown("TitleBackPopUpManager.popUpGuard"));
        // The next Escape opens the title-back popup, and Yes returns to Title within half a
        // second.
        Play("key Escape", "wait 0.3");
        Assert.True(Shown("TitleBackPopUpManager.popUpGuard"));
        Play("click TitleBackPopUpManager.yesBtn", "wait 0.5");
        Assert.Equal("Title", Application.loadedLevelName);
    }

    [Fact]
    public void StageHints_ShowCappedCounts_UnblindReachedHints_AndClearTheBadge()
    {
        Launch();
        Garvevik.SaveDataManager.SetInt("PLAY_NUM_7", 10);
        Garvevik.SaveDataManager.SetInt("HINT_BADGE_7", 1);
        Play("load 7", "wait 0.1");
        Assert.True(Get<UnityEngine.UI.Image>("HintPopUpManager.hintBadge").enabled);
        Play("click HintBtn");
        Assert.Equal("ステージ07", Text("HintPopUpManager.stageNo"));
        // With 10 plays and goals of 5, 10 and 15, each count is the plays capped at its goal:
        // 5/5, 10/10, 10/15.
        Assert.Equal(new[] { "5/5", "10/10", "10/15" }, new[] { 0, 1, 2 }.Select(i => Text($"HintPopUpManager.playNum[{i}]")));
        // Blinds hide over the two goals reached and stay over the third.
        Assert.Equal(new[] { false, false, true }, new[] { 0, 1, 2 }.Select(i => Shown($"HintPopUpManager.blind[{i}]")));
        Assert.Equal("すべてのアイテムを使う必要がないステージもあるぞ", Text("HintPopUpManager.description[0]"));
        // Default 1 again, so 0 proves opening the hints cleared the saved badge.
        Assert.Equal(0, PlayerPrefs.GetInt("HINT_BADGE_7", 1));
        Assert.False(Get<UnityEngine.UI.Image>("HintPopUpManager.menuBadge").enabled);
    }

    [Fact]
    public void ButtonSounds_PlayEachButtonsSound_WithTheHintButtonPatchOnStages()
    {
        Launch();
        // The option button's sound, Open, plays on the title before stage 2 loads.
        Play("click TitleUIManager.optionBtn", "load 2", "wait 0.1");
        foreach (var button in new[] { "HintBtn", "StageBtn7", "StageBtn10", "StageBtn0", "StageBtn2" }) { Play("click " + button); }
        // Offset 37 is the length of the "[sound] SampleSoundManager.seSource: " prefix, 8 + 18 +
        // 9 + 2; on a stage the hint button plays CantStamp, the others their own sounds in click
        // order.
        Assert.Equal(new[] { "Open", "CantStamp", "EventTest", "Stamp", "SlideOpen", "EventSave" },
            Engine.printed.FindAll(l => l.StartsWith("[sound] SampleSoundManager.seSource: ")).ConvertAll(l => l.Substring(37)));
    }

    [Fact]
    public void TitleBackground_ScrollsBetweenZeroAndItsStart()
    {
        Launch();
        float min = float.MaxValue, max = float.MinValue;
        // 240 frames of 0.0167 s cover about 4 s of scrolling.
        for (int i = 0; i < 240; i++)
        {
            Play("wait 0.0167");
            min = Math.Min(min, Object("TitleBG").transform.position.x);
            max = Math.Max(max, Object("TitleBG").transform.position.x);
        }
        // Both ends are compared exactly, so the scroll must reach -1 and 101 and never pass them.
        Assert.Equal(-1f, min);
        Assert.Equal(101f, max);
    }

    [Fact]
    public void ServerLinks_OpenTheirPages_AndOnCompleteShowsTheJson()
    {
        Launch();
        foreach (var method in new[] { "PushReviewButton", "CopyRightDisplay", "KiyakuDisplay" }) { Play("call dominoServerManager " + method); }
        Assert.Equal(new[] { "review", "copyright", "kiyaku" }.Select(p => "[app] open URL http://127.0.0.1:8080/domino/" + p),
            Engine.printed.FindAll(l => l.StartsWith("[app]")));
        // OnComplete is called directly with a one-entry answer, which must print as compact JSON.
        Get<dominoServerManager>("dominoServerManager").OnComplete(new Hashtable { ["result_code"] = "0" });
        Assert.True(Printed("[dialog] Sucess JSON: {\"result_code\":\"0\"}"));
    }

    [Fact]
    public void ZucksSamples_ShowTheirAdsOnStart_AndHideThemWhenTheSceneIsLeft()
    {
        Launch();
        Play("load StageSelect", "wait 0.1", "load OP", "wait 0.1", "load KamTest", "wait 0.1", "load Title");
        // Offset 11 skips the "[ad] Zucks " prefix, 5 + 6 characters; each scene gets 0.1 s to
        // start before the next load, and the list fixes the order in which its ads show and then
        // hide as it is left.
        Assert.Equal(new[] { "banner shown", "banner hidden", "interstitial shown", "interstitial hidden", "relative banner shown", "banner hidden" },
            Engine.printed.FindAll(l => l.StartsWith("[ad] Zucks ")).ConvertAll(l => l.Substring(11)));
    }

    [Fact]
    public void TestScene_RecordsMutedAndStopsAtVolume036_ThenGoesToTitle()
    {
        Launch();
        // Recording sets the listener volume to 0, and stopping sets it to 0.36 rather than back
        // to 1.
        Play("load KamTest", "call kamTestManager RecTest");
        Assert.Equal(0f, AudioListener.volume);
        Play("call kamTestManager RecStop");
        Assert.Equal(0.36f, AudioListener.volume);
        Assert.Equal(new[] { "[recording] started", "[recording] stopped", "[recording] view shown: Test TEST" }, Engine.printed.FindAll(l => l.StartsWith("[recording]")));
        Play("call kamTestManager toKamTEST", "call kamTestManager toTitle");
        Assert.Equal("Title", Application.loadedLevelName);
    }
}
