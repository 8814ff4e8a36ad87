/*
 * Holds every texture, the particle emitter list and the sound effects as static fields, and fills
 * them in one pass. Textures and the emitter list load through FlatRedBallServices, under a named
 * content manager, from paths in the Graphics folder. Sounds load through a separate XNA
 * ContentManager with explicit Content\Sound paths. The fields stay null until LoadContent has
 * run, so it has to run before anything reads them.
 */
using FlatRedBall;
using FlatRedBall.Graphics.Particle;
using FlatRedBall.IO;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace HyperDodgeSpaceStuff.NonGameObjects
{
	// This class is doing as all of the content loading in this game project. It has the declarations, paths, and loading all in one place.
	public static class ContentCentre
	{
		// Also means that .SubDirectory on the Screen will not need to be fiddled with, especially if their Content Manager isn't "Screen" (like Shared)

		#region Content Declary, Path, Loader, and Holder.

        private const string strGraphicsDirectory = @"Graphics" + @"\";

        /// <summary>
        /// Created on the first LoadContent call and kept for later calls; only the sounds go
        /// through it, not through FlatRedBall's own managers.
        /// </summary>
        static ContentManager objXNAContentManager;

		public static Texture2D texTitleScreen;
        public static Texture2D texTitleScreenText;
        public static Texture2D texSplashScreen;

        public static Texture2D texGameMenuBack;
        public static Texture2D texGameMenuButtonStart;
        public static Texture2D texGameMenuButtonStartH;

        public static Texture2D texButtonOutline;
        public static Texture2D texButtonOutlineH;
        public static Texture2D texButtonArrow;

        public static Texture2D texButtonSoundMusic0;
        public static Texture2D texButtonSoundMusic1;
        public static Texture2D texButtonSoundMusic2;

        public static Texture2D texHUDBack;

        public static Texture2D texHyperTimeMessage;

        public static Texture2D texLaserBar;

        public static Texture2D texSinglePixel;

        public static Texture2D texPlayerShip;
        public static Texture2D texPlayerShipFireMask;
        public static Texture2D texPlayerLaser;
        public static Texture2D texPlayerLaserCore;

        public static Texture2D texRock;
		
		/// <summary>
		/// Loaded from parGameParticles.emix; callers pick an emitter by name, as PlayerShip does
		/// with emiSparks, and clone it before use.
		/// </summary>
		public static EmitterList objEmitterList;
		
		public static SoundEffect sndLaser;
		public static SoundEffect sndLaserHitRock;
		public static SoundEffect sndRockImpact;
		public static SoundEffect sndRockScratch;
		public static SoundEffect sndMenuEnter;
		public static SoundEffect sndButtonHover;
		public static SoundEffect sndButtonPressed;
		public static SoundEffect sndThunder;
		public static SoundEffect sndMusic;

        #endregion


        #region Methods
		/// <summary>
		/// Runs once, before the first use of any member, and appends Content\ to FlatRedBall's
		/// relative directory so the Graphics\ paths below resolve inside the Content folder.
		/// </summary>
		static ContentCentre()
		{
			FileManager.RelativeDirectory += "Content" + @"\";
		}

        /// <summary>
        /// Loads under the shared manager name Info.strGameContentManager, which is
        /// GameContentManager.
        /// </summary>
        public static void LoadContent()
        {
            LoadContent(Info.strGameContentManager);
        }
        /// <summary>
        /// Textures load first, then the emitter list, then the sounds; calling it again assigns
        /// every field anew, with textures and emitters under the given manager name and sounds
        /// through the same XNA manager as before.
        /// </summary>
        public static void LoadContent(string strContentManager)
        {
			LoadTexture(ref texTitleScreen			, "texTitleScreen.png"				, strContentManager);
			LoadTexture(ref texTitleScreenText		, "texTitleScreenText.png"			, strContentManager);
			LoadTexture(ref texSplashScreen			, "texSplashScreen.png"				, strContentManager);

			LoadTexture(ref texGameMenuBack			, "texGameMenuBack.png"				, strContentManager);
			LoadTexture(ref texGameMenuButtonStart	, "texGameMenuButtonStart.png"		, strContentManager);
			LoadTexture(ref texGameMenuButtonStartH	, "texGameMenuButtonStartH.png"		, strContentManager);

			LoadTexture(ref texButtonOutline		, "texButtonOutline.png"			, strContentManager);
			LoadTexture(ref texButtonOutlineH		, "texButtonOutlineH.png"			, strContentManager);
			LoadTexture(ref texButtonArrow			, "texButtonArrow.png"				, strContentManager);

			LoadTexture(ref texButtonSoundMusic0	, "texButtonSoundMusic0.png"		, strContentManager);
			LoadTexture(ref texButtonSoundMusic1	, "texButtonSoundMusic1.png"		, strContentManager);
			LoadTexture(ref texButtonSoundMusic2	, "texButtonSoundMusic2.png"		, strContentManager);

			LoadTexture(ref texHUDBack				, "texHUDBack.png"					, strContentManager);

			LoadTexture(ref texHyperTimeMessage		, "texHyperTimeMessage.png"			, strContentManager);

			LoadTexture(ref texLaserBar				, "texLaserBar.png"					, strContentManager);

			LoadTexture(ref texSinglePixel			, "texSinglePixel.png"				, strContentManager);

			LoadTexture(ref texPlayerShip			, "texPlayerShip.png"				, strContentManager);
			LoadTexture(ref texPlayerShipFireMask	, "texPlayerShipFireMask.png"		, strContentManager);
			LoadTexture(ref texPlayerLaser			, "texPlayerLaser.png"				, strContentManager);
			LoadTexture(ref texPlayerLaserCore		, "texPlayerLaserCore.png"			, strContentManager);

			LoadTexture(ref texRock					, "texRock.png"						, strContentManager);
			
			// The path becomes Graphics\parGameParticles.emix, relative to the directory set in
			// the static constructor.
			objEmitterList = FlatRedBallServices.Load<EmitterList>(strGraphicsDirectory + "parGameParticles"  + ".emix", strContentManager);
			
			// The manager is created on the first call alone; a later call loads the sounds
			// through the same one.
			if (objXNAContentManager == null) objXNAContentManager = new ContentManager(FlatRedBallServices.Game.Services);
			
			// These paths name the Content and Sound folders themselves, because this XNA manager
			// does not go through FlatRedBall's relative directory.
			sndLaser 				= objXNAContentManager.Load<SoundEffect>("Content" + @"\" + "Sound" + @"\" + "sndLaser");
			sndLaserHitRock 		= objXNAContentManager.Load<SoundEffect>("Content" + @"\" + "Sound" + @"\" + "sndLaserHitRock");
			sndRockImpact 			= objXNAContentManager.Load<SoundEffect>("Content" + @"\" + "Sound" + @"\" + "sndRockImpact");
			sndRockScratch 			= objXNAContentManager.Load<SoundEffect>("Content" + @"\" + "Sound" + @"\" + "sndRockScratch");
			sndMenuEnter 			= objXNAContentManager.Load<SoundEffect>("Content" + @"\" + "Sound" + @"\" + "sndMenuEnter");
			sndButtonHover 			= objXNAContentManager.Load<SoundEffect>("Content" + @"\" + "Sound" + @"\" + "sndButtonHover");
			sndButtonPressed 		= objXNAContentManager.Load<SoundEffect>("Content" + @"\" + "Sound" + @"\" + "sndButtonPressed");
			sndThunder 				= objXNAContentManager.Load<SoundEffect>("Content" + @"\" + "Sound" + @"\" + "sndThunder");
			// Music is loaded as a SoundEffect like the rest, not as a Song.
			sndMusic 				= objXNAContentManager.Load<SoundEffect>("Content" + @"\" + "Sound" + @"\" + "sndMusic");
        }
		
		/// <summary>
		/// The ref parameter lets one helper assign whichever static field is passed; for texRock
		/// and texRock.png the loaded path is Graphics\texRock.png under strContentManager.
		/// </summary>
		public static void LoadTexture(ref Texture2D texTarget, string strSprite, string strContentManager)
		{
			texTarget = FlatRedBallServices.Load<Texture2D>(strGraphicsDirectory + strSprite, strContentManager);
		}
        #endregion
	}
}
