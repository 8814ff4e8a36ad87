/*
 * Each test starts a fresh game through GameRun, steps it with the host's commands ("wait",
 * "move", "click", "key") or frame by frame, and checks three things: the scene lines the renderer
 * describes, the sound lines printed to standard output, and private fields read by reflection.
 * The game keeps its state in Info's statics and the console is redirected, so the tests depend on
 * GameRun resetting those statics and on test parallelization being turned off.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using FlatRedBall;
using HyperDodgeSpaceStuff.NonGameObjects;
using Xunit;

public class PlayTests
{
    [Fact]
    public void ShipFollowsTheMouseWithItsBoostsUnderFallingStarsAndShowsTimeAndLaserCharge()
    {
        using (GameRun game = new GameRun())
        {
            game.ToMenu().Play(435, 50).Do("wait 0.5");
            Assert.True(game.Shows("sprite texLaserBar.png at 0, -72 alpha 0.1"));
            game.Do("wait 0.6");
            // Where gives x, y and alpha for each sprite. The ranges asserted here and after the
            // move to (0, 540) show that the scene's y axis points up while the mouse's points
            // down.
            float[] ship = game.Where("texPlayerShip.png")[0];
            Assert.InRange(ship[0], 195, 205);
            Assert.InRange(ship[1], 210, 220);
            Assert.True(game.Shows("sprite texLaserBar.png at 0, -72 alpha 0.7"));
            Assert.True(game.Shows("text \"00:01."));

            List<float[]> particles = game.Where("texSinglePixel.png");
            // The first particle sits within 25 of the ship's x and 20 to 80 below it. The second
            // is more than 40 away in x and below 250.
            Assert.Contains(particles, p => Math.Abs(p[0] - ship[0]) < 25 && p[1] < ship[1] - 20 && p[1] > ship[1] - 80);
            Assert.Contains(particles, p => p[1] < 250 && Math.Abs(p[0] - ship[0]) > 40);

            // The mouse moves to the control's bottom-left corner, and 1.5 s is left for the ship
            // to get there.
            game.Do("move 0 540", "wait 1.5");
            ship = game.Where("texPlayerShip.png")[0];
            Assert.InRange(ship[0], -228, -222);
            Assert.InRange(ship[1], -218, -212);
        }
    }

    static T Field<T>(object owner, string name)
    {
        // GetField returns null for a missing or renamed field, so a wrong name ends in a
        // NullReferenceException rather than a clear failure.
        return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
    }

    [Fact]
    public void RocksFallInRunsAndBreaksGetHarderEachCycleAndLeaveByTheBottom()
    {
        using (GameRun game = new GameRun())
        {
            game.ToMenu().Play(10, 490);
            double start = TimeManager.CurrentTime;
            List<double> spawns = new List<double>();
            float lowest = 0;
            // The callback runs before PlaySafely moves nearby rocks to -400. Those rocks are only
            // out of sight if the game takes them back in the next frame; otherwise `lowest` would
            // fail the check against -300.
            game.PlaySafely(17.5, delegate
            {
                List<float[]> rocks = game.Where("texRock.png");
                // A rock above y 240 counts as newly spawned, so each frame with such a rock adds
                // its time.
                if (rocks.Any(rock => rock[1] > 240)) spawns.Add(TimeManager.CurrentTime - start);
                if (rocks.Count > 0) lowest = Math.Min(lowest, rocks.Min(rock => rock[1]));
            });

            // The checks expect no rocks before about 2 s, more than ten spawn frames by 13 s, a
            // break from 13.2 s to 17 s, and spawning again after 17 s.
            Assert.True(spawns.Min() > 1.95);
            Assert.True(spawns.Count(time => time < 13.05) > 10);
            Assert.DoesNotContain(spawns, time => time > 13.2 && time < 17);
            Assert.Contains(spawns, time => time > 17);
            Assert.True(lowest > -300);
            Assert.True(lowest < -250);

            object level = Field<object>(Info.objScrGame, "objLevelController");
            Assert.Equal(4, Field<int>(level, "iLevelProgress"));
        }
    }

    [Fact]
    public void ChargedClickDestroysTheRockAboveAndAnEarlyClickDoesNothing()
    {
        using (GameRun game = new GameRun())
        {
            game.ToMenu().Play(235, 490);
            // The test later finds this rock by its x of 100.
            new RockPool().CreateRock(100, 60, false, 0);
            game.Do("wait 1");
            // Clears what has been printed so far, so the next check sees only what the click
            // printed.
            game.Output();
            game.Do("click");
            Assert.Contains("sound: sndLaser played", game.Output());
            // A second click 0.3 s after firing must not fire again, because the laser has not
            // recharged.
            game.Do("wait 0.3", "click");
            Assert.DoesNotContain("sndLaser", game.Output());
            Assert.False(game.Shows("texPlayerLaser.png"));

            // The ship moves 100 pixels to the right, under the rock at x 100, and gets 0.7 s to
            // charge.
            game.Do("move 335 490", "wait 0.7");
            float shipY = game.Where("texPlayerShip.png")[0][1];
            float rockY = game.Where("texRock.png").Single(rock => rock[0] == 100)[1];
            game.Do("click");
            Assert.Contains("sound: sndLaserHitRock played", game.Output());
            Assert.DoesNotContain(game.Where("texRock.png"), rock => rock[0] == 100);
            Assert.True(game.Where("texSinglePixel.png").Count(p => Math.Abs(p[1] - rockY) < 30) >= 10);
            Assert.True(game.Shows("texPlayerLaser.png"));
            Assert.True(game.Shows("texPlayerShipFireMask.png"));
            // After firing, the ship must sit more than 1 lower than before.
            Assert.True(game.Where("texPlayerShip.png")[0][1] < shipY - 1);
        }
    }

    [Fact]
    public void ScratchesSparkOnceARockAndAHitEndsTheGameKeepingLastAndBestTimes()
    {
        using (GameRun game = new GameRun())
        {
            game.ToMenu().Play(235, 175).Do("wait 0.5");
            RockPool pool = new RockPool();
            // A rock at x 55 passes close enough to scratch the ship without hitting it: exactly
            // one scratch line and no impact.
            pool.CreateRock(55, 250, false, 0);
            game.Do("wait 1.2");
            string output = game.Output();
            Assert.Single(output.Split('\n'), line => line == "sound: sndRockScratch played");
            Assert.DoesNotContain("sndRockImpact", output);

            // A rock at x 0, in line with the ship, hits it.
            pool.CreateRock(0, 250, false, 0);
            game.Do("wait 0.5");
            Assert.Contains("sound: sndRockImpact played", game.Output());
            float shipY = game.Where("texPlayerShip.png")[0][1];
            game.Do("wait 0.2");
            Assert.True(game.Where("texPlayerShip.png")[0][1] < shipY - 30);
            // The menu must not appear within 0.2 s of the hit, but must appear within 0.9 s.
            Assert.False(game.Shows("texGameMenuBack.png"));
            game.Do("wait 0.7");
            Assert.True(game.Shows("texGameMenuBack.png"));
            Assert.True(game.Shows("text \"00:02."));
            Assert.True(game.Shows("text \"YOUR BEST TIME\\n     00:02."));

            // Escape, 0.3 s into a new game, ends it: the last time reads 00:00 while the best
            // time stays at 00:02.
            game.Play(235, 275).Do("wait 0.3", "key Escape", "wait 0.1");
            Assert.True(game.Shows("text \"00:00."));
            Assert.True(game.Shows("text \"YOUR BEST TIME\\n     00:02."));
        }
    }

    [Fact]
    public void CheckpointKeepsAHyperTimeThatTheNextGameWarpsBackTo()
    {
        using (GameRun game = new GameRun())
        {
            // No thunder before 29.5 s. Thunder and the hyper time message must come within the
            // next 1.2 s.
            game.ToMenu().Play(235, 490).PlaySafely(29.5);
            Assert.DoesNotContain("sndThunder", game.Output());
            game.PlaySafely(1.2);
            Assert.Contains("sound: sndThunder played", game.Output());
            Assert.True(game.Shows("sprite texHyperTimeMessage.png"));

            game.Do("key Escape", "wait 0.1");
            Assert.True(game.Shows("text \"HyperTime :  00:15.00\""));

            float lowest = 0, highest = 0;
            game.Play(235, 490).PlaySafely(6, delegate
            {
                if (Info.objScrGame._PlayerShip == null) return;
                lowest = Math.Min(lowest, Info.objScrGame._PlayerShip.Y);
                highest = Math.Max(highest, Info.objScrGame._PlayerShip.Y);
            });
            // The ship's y must span below -140 and above 335 during the next game's first 6 s.
            Assert.True(lowest < -140);
            Assert.True(highest > 335);
            Assert.Contains("sound: sndThunder played", game.Output());
            Assert.True(game.Shows("text \"00:1"));
        }
    }

    [Fact]
    public void ResumedLevelReplaysItsDifficultyAndCountsOnFromTheHyperTime()
    {
        using (GameRun game = new GameRun())
        {
            game.ToMenu();
            Info.dHyperTime = 90;
            LevelController level = new LevelController();
            // Building the controller reads the hyper time and resets the static to 0. Activate
            // still resumes from 90, with progress 10 and a run duration of 21.
            Assert.Equal(0, Info.dHyperTime);
            level.Activate();
            Assert.Equal(10, Field<int>(level, "iLevelProgress"));
            Assert.Equal(21, Field<int>(level, "iRunDuration"));
            // Three decimal places at the start; after one second of frames, 91 within one decimal
            // place.
            Assert.Equal(90, level.GetSurvivalTime(), 3);
            game.Do("wait 1");
            Assert.Equal(91, level.GetSurvivalTime(), 1);
        }
    }

    [Fact]
    public void FramerateShowsNearTheTopRightWhenSet()
    {
        using (GameRun game = new GameRun())
        {
            Info.bDisplayFrameRate = true;
            game.ToMenu().Do("wait 1.1");
            // "6\d" accepts any rate from 60 to 69. The U line must be at y 245 and the D line at
            // y 225.
            Assert.Contains(game.Scene(), line => System.Text.RegularExpressions.Regex.IsMatch(line, "^text \"6\\d FPS / U\" at 165, 245 "));
            Assert.Contains(game.Scene(), line => System.Text.RegularExpressions.Regex.IsMatch(line, "^text \"6\\d FPS / D\" at 165, 225 "));
        }
    }
}
