/*
 * Checks startup: "Loading..." text first, the splash by 1.5 seconds, then the title with its
 * entry sound. A second test moves a sound file away so loading fails. The error must come out as
 * a script error, and the game must carry on once the file is back.
 */
using System.IO;
using Xunit;

public class StartTests
{
    [Fact]
    public void StartsThroughThePluginWithLoadingSplashThenTitle()
    {
        using (GameRun game = new GameRun())
        {
            Assert.True(game.Shows("text \"Loading...\""));

            game.Do("wait 1.5");
            Assert.True(game.Shows("sprite texSplashScreen.png"));
            Assert.False(game.Shows("Loading..."));

            game.Do("wait 3");
            Assert.True(game.Shows("sprite texTitleScreen.png"));
            Assert.False(game.Shows("texSplashScreen.png"));
            Assert.Contains("sound: sndMenuEnter played", game.Output());
        }
    }

    [Fact]
    public void ErrorInAFrameIsReportedToThePageAndTheGameGoesOn()
    {
        string sound = Path.Combine(System.AppContext.BaseDirectory, "Content", "Sound", "sndThunder.wav");
        // The thunder sound is moved aside so that loading it throws a file-not-found error within
        // the first half second.
        File.Move(sound, sound + ".away");
        try
        {
            using (GameRun game = new GameRun())
            {
                game.Do("wait 0.5");
                Assert.Contains("script: throw new Error(\"Unhandled Error in Silverlight 2 Application Could not find file", game.Errors());
                Assert.Contains("sndThunder.wav", game.Errors());

                // After the file is restored, the game must still reach the splash.
                File.Move(sound + ".away", sound);
                game.Do("wait 1.5");
                Assert.True(game.Shows("sprite texSplashScreen.png"));
            }
        }
        finally
        {
            // Puts the sound back if an assert failed before the in-test restore, so later tests
            // find it.
            if (File.Exists(sound + ".away")) File.Move(sound + ".away", sound);
        }
    }
}
