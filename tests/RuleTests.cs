/*
 * Checks the single rules under the features: how the server manager answers errors and sign-up
 * codes, how popups treat Escape, and the arithmetic of touch inertia, the state manager and the
 * loop helpers. Several tests set the static Time.deltaTime themselves, since it is shared and
 * keeps whatever the last test left.
 */
using System.Collections;
using Garvevik;
using UnityEngine;
using Xunit;
using static Game;

// The rules, branches and error paths that the features rest on.
public class ServerAnswerTests
{
    /// <summary>
    /// Each server test starts from a fresh launch and works on that scene's manager.
    /// </summary>
    static dominoServerManager Server()
    {
        Launch();
        return Get<dominoServerManager>("dominoServerManager");
    }

    [Fact]
    public void OnError_Code800WithAlert_OffersYesThatOpensTheUrlAndNoThatHides()
    {
        var server = Server();
        // Code 801 with an alert must offer Yes and No and hide Modoru; Yes opens the given url
        // and No closes the canvas.
        server.OnError(new GarvevikWWWERROR { message = "update needed", show_alert = true, result_code = "801", url = "http://127.0.0.1/store" });
        Assert.Equal("update needed", Text("dominoServerManager.resultMassage"));
        Assert.True(Shown("dominoServerManager.Yes") && Shown("dominoServerManager.No"));
        Assert.False(Shown("dominoServerManager.Modoru"));
        Play("click dominoServerManager.Yes");
        Assert.True(Printed("[app] open URL http://127.0.0.1/store"));
        Play("click dominoServerManager.No");
        Assert.False(Shown("dominoServerManager.maintenanceCanvas"));
    }

    [Fact]
    public void OnError_OtherCodeWithAlert_ShowsTheMessageWithNoButton()
    {
        var server = Server();
        // Code 900 shows the message canvas with none of the three buttons.
        server.OnError(new GarvevikWWWERROR { message = "maintenance", show_alert = true, result_code = "900" });
        Assert.True(Shown("dominoServerManager.maintenanceCanvas"));
        Assert.False(Shown("dominoServerManager.Yes") || Shown("dominoServerManager.No") || Shown("dominoServerManager.Modoru"));
    }

    [Fact]
    public void OnSignUp_KeepsTheIdForCodeOne_AndIgnoresOtherCodes()
    {
        var server = Server();
        // Code 2 only logs an error; code 1 afterwards stores its id.
        server.OnSignUp(new Hashtable { ["result_code"] = "2", ["user_id"] = "111111111" });
        Assert.True(Printed("[error] error"));
        server.OnSignUp(new Hashtable { ["result_code"] = "1", ["user_id"] = "222222222" });
        Assert.Equal("222222222", SaveDataManager.user_id);
    }

    [Fact]
    public void Resume_ChecksTheStatusAgain()
    {
        Server();
        Play("pause", "resume");
        Assert.True(Printed("[log] OnStatusCheck ..."));
    }
}

public class PopUpTests
{
    [Fact]
    public void QuitDialog_IgnoresEscapeForItsFirst03Seconds()
    {
        Launch();
        // Escape is ignored 0.2 s after opening but closes the dialog at 0.4 s, so the ignored
        // period ends between the two.
        Play("key Escape", "wait 0.2", "key Escape");
        Assert.True(Shown("GameEndPopUpManager.popUpGuard"));
        Play("wait 0.2", "key Escape");
        Assert.False(Shown("GameEndPopUpManager.popUpGuard"));
    }

    [Fact]
    public void Option_EscapeClosesItWithAnErrorSoundInsteadOfOpeningTheQuitDialog()
    {
        Launch();
        Play("click TitleUIManager.optionBtn", "wait 0.5", "key Escape");
        Assert.False(Shown("OptionPopUpManager.popUpGuard"));
        Assert.False(Shown("GameEndPopUpManager.popUpGuard"));
        Assert.True(Printed("[sound] SampleSoundManager.seSource: ERROR_2"));
    }
}

public class ExtInputTests
{
    static ExtInput Flicked()
    {
        Engine.Reset();
        // One frame at 60 per second; the inertia numbers below rest on it.
        Time.deltaTime = 1f / 60f;
        var input = new ExtInput();
        // Moved touches at x 10 and then 30 make a 20-pixel flick; the touches are then cleared so
        // later updates see none.
        foreach (var x in new[] { 10f, 30f })
        {
            Engine.touches.Clear();
            Engine.touches.Add(new Touch { position = new Vector2(x, 10f), phase = TouchPhase.Moved });
            input.Update();
        }
        Engine.touches.Clear();
        return input;
    }

    [Fact]
    public void Inertia_DecaysEachFrame_AndStopsUnderOne()
    {
        var input = Flicked();
        input.Update();
        // 18.6 is the flick of 20 kept at 93% for one frame; if every frame keeps 93%, 41 frames
        // leave 20 × 0.93^41 ≈ 1.02, still moving, and the 42nd about 0.95, under one.
        Assert.Equal(18.6f, input.vectorCurrent.x, 3);
        for (int i = 1; i < 41; i++) { input.Update(); }
        Assert.True(input.IsMoving());
        input.Update();
        Assert.False(input.IsMoving());
    }

    [Fact]
    public void Bounce_ReversesAndKeepsATenth()
    {
        var input = Flicked();
        input.ReverseVector();
        // Reversing the flick of 20 and keeping a tenth gives -2 on x.
        Assert.Equal(new Vector2(-2f, 0f), input.vectorCurrent);
    }

    [Fact]
    public void Began_ClearsTheVector()
    {
        var input = Flicked();
        Engine.touches.Add(new Touch { position = new Vector2(5f, 5f), phase = TouchPhase.Began });
        input.Update();
        Assert.False(input.IsMoving());
    }
}

public class StateManagerTests
{
    enum State { None, Walk, Jump }

    [Fact]
    public void Goto_ChangesStateOnTheNextUpdate_WhereIsFirstHolds_AndDefaultChangesNothing()
    {
        Time.deltaTime = 0.25f;
        var states = new StateManager<State>();
        states.Goto(State.Walk);
        Assert.Equal(State.Walk, states.Update());
        Assert.True(states.IsFirst());
        // Goto with the enum's default, None, changes nothing: after the update the state is still
        // Walk and no longer in its first frame.
        states.Goto(State.None);
        states.Update();
        Assert.Equal(State.Walk, states.Current());
        Assert.False(states.IsFirst());
        Assert.Equal(1, states.GetTime());
    }

    [Fact]
    public void GetRateInDuration_ClampsAtOne()
    {
        Time.deltaTime = 0.25f;
        var states = new StateManager<State>();
        states.Update();
        // One update of 0.25 s over a 0.5 s duration gives 0.5; after three updates, 0.75 s, the
        // rate is held at 1.
        Assert.Equal(0.5f, states.GetRateInDuration(0.5f));
        states.Update();
        states.Update();
        Assert.Equal(1f, states.GetRateInDuration(0.5f));
    }

    [Fact]
    public void PopReturn_GoesBackToThePushedState()
    {
        var states = new StateManager<State>();
        states.Push(State.Jump);
        // Push keeps Jump to return to; after PopReturn the next Update goes back to it, over the
        // Walk set by Goto.
        states.Goto(State.Walk);
        states.Update();
        states.PopReturn();
        Assert.Equal(State.Jump, states.Update());
    }
}

public class UtilsTests
{
    [Fact]
    public void CalcReverseLoopValue_RisesToOne_ThenFoldsBack()
    {
        // Over a duration of 2 the value rises from -1 at 0 to 1 at the half, then folds back
        // down, passing 0 at 1.5.
        Assert.Equal(-1f, Utils.CalcReverseLoopValue(0f, 2f));
        Assert.Equal(1f, Utils.CalcReverseLoopValue(1f, 2f));
        Assert.Equal(0f, Utils.CalcReverseLoopValue(1.5f, 2f));
    }

    [Fact]
    public void UpdateLoopTime_WrapsPastTheDuration()
    {
        Time.deltaTime = 0.25f;
        // 1.9 + 0.25 = 2.15 passes the duration of 2 and wraps to 0.15, compared to four decimals.
        Assert.Equal(0.15f, Utils.UpdateLoopTime(1.9f, 2f), 4);
    }
}
