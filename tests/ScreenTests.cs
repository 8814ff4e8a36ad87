/*
 * Drives whole games through GameRun with scripted "wait", "move", "click" and "key" steps, then
 * checks what is drawn and what sound and input lines it printed. The timer, animation and button
 * tests use these classes directly. They set the clock or the mouse themselves, so the expected
 * moments are exact.
 */
using System;
using FlatRedBall;
using FlatRedBall.Graphics.Animation;
using HyperDodgeSpaceStuff.GameObjects.Basics;
using HyperDodgeSpaceStuff.NonGameObjects;
using Microsoft.Xna.Framework;
using Xunit;

public class ScreenTests
{
    [Fact]
    public void SplashFadesInLeavesByItselfTheFirstTimeAndLaterWaitsForAClick()
    {
        using (GameRun game = new GameRun())
        {
            // At 1.1 seconds the splash is not drawn yet; by 1.4 it is, and three seconds later
            // the title has replaced it.
            game.Do("wait 1.1");
            Assert.False(game.Shows("texSplashScreen.png"));
            game.Do("wait 0.3");
            Assert.True(game.Shows("sprite texSplashScreen.png"));
            game.Do("wait 3");
            Assert.True(game.Shows("texTitleScreen.png"));

            // Clicking at 55, 495 on the title brings the splash back. This time it is still fully
            // shown after five seconds and leaves only after a click.
            game.Do("move 55 495", "wait 0.1", "click", "wait 5");
            Assert.True(game.Shows("sprite texSplashScreen.png at 0, 0 alpha 1"));
            game.Do("click", "wait 1.1");
            Assert.True(game.Shows("texTitleScreen.png"));
        }
    }

    [Fact]
    public void TitleFlickersCyclesSoundAndMusicAndOpensTheMenu()
    {
        using (GameRun game = new GameRun())
        {
            game.ToTitle();
            Assert.Contains("sound: sndMenuEnter played", game.Output());
            bool textShown = game.Shows("texTitleScreenText.png");
            game.Do("wait 0.5");
            // The title text is expected to flip visibility within half a second, so its state
            // must differ from the earlier read.
            Assert.NotEqual(textShown, game.Shows("texTitleScreenText.png"));

            game.Do("move 415 495", "wait 0.1");
            Assert.Contains("sound: sndButtonHover played", game.Output());
            // The hovered button's outline sits at world position 180, -220, which is where the
            // pointer at pixel 415, 495 lands.
            Assert.True(game.Shows("sprite texButtonOutlineH.png at 180, -220"));
            game.Do("click");
            Assert.True(game.Shows("texButtonSoundMusic1.png"));
            // Output is expected to hold only lines since the last read, so this exact match also
            // fixes the order: the music stops before the press sound plays.
            Assert.Equal("> click\nsound: sndMusic stopped\nsound: sndButtonPressed played\n", game.Output());
            game.Do("click");
            Assert.True(game.Shows("texButtonSoundMusic0.png"));
            // In state 0 a press prints only the echoed click, with no press sound.
            Assert.Equal("> click\n", game.Output());
            game.Do("click");
            // The third press moves the button to state 2, and the music plays again.
            Assert.True(game.Shows("texButtonSoundMusic2.png"));
            Assert.Contains("sound: sndMusic played", game.Output());

            game.Do("move 300 100", "click", "click", "wait 0.1");
            Assert.True(game.Shows("texGameMenuBack.png"));
        }
    }

    [Fact]
    public void MenuShowsTheTimesStartsPlayAndGoesBackToTheTitle()
    {
        using (GameRun game = new GameRun())
        {
            game.ToMenu();
            Assert.True(game.Shows("text \"Survive...\" at 0, 90"));
            Assert.True(game.Shows("text \"HyperTime :  00:00.00\" at 0, 50 alpha 0.3"));
            Assert.False(game.Shows("YOUR BEST TIME"));

            game.Do("move 235 275", "wait 0.1", "click", "wait 0.1");
            Assert.True(game.Shows("texPlayerShip.png"));
            Assert.False(game.Shows("texGameMenuBack.png"));

            // Escape after about 1.1 seconds of play returns to the menu. There the time is
            // checked only to the tenths digit, because the hundredths depend on frame timing.
            game.Do("wait 1", "key Escape", "wait 0.1");
            Assert.True(game.Shows("text \"00:01.1"));
            Assert.True(game.Shows("text \"YOUR BEST TIME\\n     00:01.1"));
            // The best-time banner shows only briefly; it is gone a quarter second later.
            game.Do("wait 0.25");
            Assert.False(game.Shows("YOUR BEST TIME"));

            game.Do("move 55 495", "wait 0.1", "click", "wait 0.1");
            Assert.True(game.Shows("texTitleScreen.png"));
            // One click at 300, 100 followed by Escape leaves the title on screen.
            game.Do("move 300 100", "click", "wait 0.1", "key Escape", "wait 0.1");
            Assert.True(game.Shows("texTitleScreen.png"));
        }
    }

    [Fact]
    public void MusicPlaysIsStoppedWhenSwitchedOffAndReplaysEvery465Seconds()
    {
        using (GameRun game = new GameRun())
        {
            game.Do("wait 1.4");
            Assert.Contains("sound: sndMusic played", game.Output());
            // After 466 seconds the music has been stopped and started again, consistent with the
            // 465-second replay in the test name.
            game.Do("wait 466");
            Assert.Contains("sound: sndMusic stopped\nsound: sndMusic played", game.Output());

            game.Do("move 415 495", "wait 0.1", "click");
            Assert.Contains("sound: sndMusic stopped", game.Output());
            game.Do("wait 466");
            // Once sound is switched off, no music line appears even after a full replay period.
            Assert.DoesNotContain("sndMusic", game.Output());
        }
    }

    /// <summary>
    /// Sets the engine's total time to an absolute value with zero elapsed, so the next
    /// TimerController.Update measures intervals from exactly that moment.
    /// </summary>
    static void At(double seconds)
    {
        FlatRedBallServices.Update(new GameTime(TimeSpan.FromSeconds(seconds), TimeSpan.Zero));
    }

    [Fact]
    public void TimerFiresOnceAfterItsIntervalNeverOnceUnsubscribedAndItsHandlerMaySubscribeAgain()
    {
        TimerController timers = new TimerController();
        At(0);
        int fired = 0;
        // Subscribed at time 0 with interval 1, the timer must stay silent at exactly 1 second and
        // fire at 1.01. Because the third argument is false, it does not fire again at 5.
        timers.SubscribeTimer(delegate { fired++; }, 1, false);
        // SubscribeTimer returns the handle that UnsubscribeTimer takes. The removed timer must
        // never add its 100.
        timers.UnsubscribeTimer(timers.SubscribeTimer(delegate { fired += 100; }, 1, false));
        At(1);
        timers.Update();
        Assert.Equal(0, fired);
        At(1.01);
        timers.Update();
        At(5);
        timers.Update();
        Assert.Equal(1, fired);

        int again = 0;
        TimerController.delTimerFinished handler = null;
        handler = delegate
        {
            again++;
            if (again < 2) timers.SubscribeTimer(handler, 1, false);
        };
        timers.SubscribeTimer(handler, 1, false);
        // Subscribed at 5, the handler fires at 6.01 and subscribes itself again, so it fires at
        // 7.02. It stops there because the counter reaches 2, and nothing happens at 8.03.
        foreach (double seconds in new[] { 6.01, 7.02, 8.03 })
        {
            At(seconds);
            timers.Update();
        }
        Assert.Equal(2, again);
    }

    [Fact]
    public void AnimationCallsBackOnceItsChainHasRunAndNeverOnceTheSpriteIsDestroyed()
    {
        using (GameRun game = new GameRun())
        {
            game.ToTitle();
            AnimationChain chain = new AnimationChain();
            chain.Add(new AnimationFrame { Texture = ContentCentre.texRock, FrameLength = 1 });
            int kept = 0, destroyed = 0;
            // Both sprites run a single one-second frame. After two seconds only the sprite that
            // was not destroyed has called back, once.
            new ExtendedSprite(0, 0, 0, ContentCentre.texRock).ChangeSprite(new[] { chain }, delegate { kept++; });
            ExtendedSprite sprite = new ExtendedSprite(0, 0, 0, ContentCentre.texRock);
            sprite.ChangeSprite(new[] { chain }, delegate { destroyed++; });
            sprite.Destroy();
            game.Do("wait 2");
            Assert.Equal(1, kept);
            Assert.Equal(0, destroyed);
        }
    }

    [Fact]
    public void PressedButtonTakesNoPressUntilReactivated()
    {
        using (GameRun game = new GameRun())
        {
            game.ToMenu();
            int presses = 0;
            ButtonBasic button = new ButtonBasic(0, 150, 0.3f, 20, 20, ContentCentre.texButtonOutline, ContentCentre.texButtonOutlineH);
            button.SetDelegateForPress(delegate { presses++; });
            // The pixel 235, 125 lies over the button at world 0, 150; hovering alone makes Update
            // return false.
            game.Do("move 235 125", "wait 0.1");
            Assert.False(button.Update());

            Assert.True(Press(game, button));
            Assert.False(Press(game, button));
            Assert.Equal(1, presses);
            button.ReActivate();
            Assert.True(Press(game, button));
            Assert.Equal(2, presses);
        }
    }

    /// <summary>
    /// Holds the mouse down for one frame and reads Update's result. It then releases for a frame
    /// and updates again, so each press starts from a released button.
    /// </summary>
    static bool Press(GameRun game, ButtonBasic button)
    {
        game.Plugin.SetMouseButton(true);
        game.Plugin.Frame();
        bool pressed = button.Update();
        game.Plugin.SetMouseButton(false);
        game.Plugin.Frame();
        button.Update();
        return pressed;
    }
}
