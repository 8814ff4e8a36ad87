/*
 * Static game-wide settings and shared objects: the fixed resolution and view sizes, tuning
 * constants, the frame-rate counter, the timer and music controllers, the current game screen, and
 * the saved times and sound options.
 */
using HyperDodgeSpaceStuff.Screens;
using HyperDodgeSpaceStuff.NonGameObjects;

namespace HyperDodgeSpaceStuff.NonGameObjects
{
	public class Info
	{
		// Constants
			public const int iResolutionWidth = 470;
			/// <summary>
			/// Game1.Initialize sets FlatRedBall to this 470 by 550 resolution.
			/// </summary>
			public const int iResolutionHeight = 550;

            public const int iGameViewX = 0;
            public const int iGameViewY = 10;
            public const int iGameViewWidth = 450;
            public const int iGameViewHeight = 450;

            public const string strGameContentManager = "GameContentManager";

			public const int iPooledRocksCount = 15;
			
			public const float fLaserRechargeRate = 1; // Per Second
			
			public const float fSoundVolume = 1;
			public static bool bDisplayFrameRate = false;
			public const bool bDisplayColliders = false;

        // Statics
			public static Framerate objFramerate = new Framerate();
		
			/// <summary>
			/// Game1.Update advances this every frame; PlayerShip uses it to call ReportDeath 0.8
			/// seconds after dying.
			/// </summary>
			public static TimerController objTimerController = new TimerController();

			/// <summary>
			/// Entity constructors report to this screen, so it must be assigned before any entity
			/// is created.
			/// </summary>
			public static scrGame objScrGame;

			public static MusicController objMusicController = new MusicController();
			
		// Game Variables
				// Save:
				public static double dLastTime = 0;
				public static double dBestTime = 0;
				public static double dHyperTime = 0;

				// Options:
				public static bool bSoundFX = true;
				public static bool bMusic = true;

		// Not saved variables:
			public static bool bSplashScreenFirstTime = true; // First navigate from splash screen should play 'sndMenuEnter'.
	}
}
