using System.IO.IsolatedStorage;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;
using FlatRedBall;
using FlatRedBall.Graphics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using HyperDodgeSpaceStuff.Screens;
using HyperDodgeSpaceStuff.NonGameObjects;

namespace HyperDodgeSpaceStuff
{
    public class Game1 : Microsoft.Xna.Framework.Game
    {
        //The GraphicsDeviceManager references the current graphics device
        //Your game will likely resize the resolution often
        //Therefore your game should reference this object to always get the current resoltuion.
        GraphicsDeviceManager objGraphicsDeviceMan;
        SoundEffectInstance objMusicInstance;
		
        public Game1()
        {
            objGraphicsDeviceMan = new GraphicsDeviceManager(this);

            //The content manager's root directory specifies where your content will be loaded from.
            Content.RootDirectory = "Content";
        }

        /// <summary>
        /// Resolution changes are batched between Suspend and ResumeDeviceReset so the device is
        /// reset once.
        /// </summary>
        protected override void Initialize()
        {
            FlatRedBall.Graphics.GraphicsOptions objGO = new GraphicsOptions();
            objGO.SuspendDeviceReset();
            objGO.SetResolution(Info.iResolutionWidth, Info.iResolutionHeight);
            Renderer.UseRenderTargets = false;
            objGO.ResumeDeviceReset();
			
            //Inserts the above code block into FlatRedBall.  FlatRedBall will set the resolution to the desired resolution
            //during the next Update.  FlatRedBall will use all of underlying XNA default graphics settings.
            FlatRedBallServices.InitializeFlatRedBall(this, objGraphicsDeviceMan, objGO);

            //This sets the background color of your entire game to the desired color.
            objGO.BackgroundColor = Microsoft.Xna.Framework.Graphics.Color.Black;
			
			// Match Background colour for anti-aliased images:
			FlatRedBall.SpriteManager.Camera.BackgroundColor = objGO.BackgroundColor;

            FlatRedBall.SpriteManager.Camera.UsePixelCoordinates(false);

            //ScreenManager.Start() loads and starts up the screen called "InitialScreen."  When ScreenManager.Start
            //returns, the screen has been initialized and its Activity called at least once.  
            ScreenManager.Start(typeof(Screens.scrLoading).FullName);
			
            //For alternative screen starting options, see the ScreenManager documentation here:
            //http://www.flatredball.com/frb/docs/index.php?title=ScreenManager
			
            base.Initialize();
        }

        //The ScreenManager regularly performs activities
        //so all you need to do is call Activity()
        //each frame.
        protected override void Update(GameTime gameTime)
        {
            // Timers and screens run after FlatRedBallServices.Update so they read this frame's
            // time.
            Info.objFramerate.ReportUpdate();
			
            // This updates not only the FRB Engine, but also the time managers.
            FlatRedBallServices.Update(gameTime);

            Info.objTimerController.Update();

            ScreenManager.Activity();

            base.Update(gameTime);
        }

        protected override void Draw(GameTime gameTime)
        {
            Info.objFramerate.ReportDraw();
            FlatRedBallServices.Draw();
			
            base.Draw(gameTime);
        }
    }
}
