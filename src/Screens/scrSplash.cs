/*
 * Fades the splash image in after 0.5 s and starts the music at the same moment. On the first
 * visit it fades out one second after it is fully shown; on later visits it stays until a left
 * click. When the fade-out finishes, it marks the splash as seen and moves to the title screen.
 */
using Microsoft.Xna.Framework;

using HyperDodgeSpaceStuff.GameObjects.Basics;
using HyperDodgeSpaceStuff.NonGameObjects;

namespace HyperDodgeSpaceStuff.Screens
{
    public class scrSplash : Screen
    {
        private const string strContentManagerSplash = "ScreenSplashContentManager";

        private ExtendedSprite objSpriteTitleBackground;

        public scrSplash()
            : base(strContentManagerSplash)
        {

        }

        public override void  Initialize()
        {
            base.Initialize();

            objSpriteTitleBackground = new ExtendedSprite(0.0f, 0.0f, 0.0f, ContentCentre.texSplashScreen);
            objSpriteTitleBackground.Alpha = 0.0f;

            Info.objTimerController.SubscribeTimer(StartFadeIn, 0.5f, false);
        }

        public override void Destroy()
        {
            objSpriteTitleBackground.Destroy();

            base.Destroy();
        }

        public override void Activity(bool firstTimeCalled)
        {
            base.Activity(firstTimeCalled);

            // Reaching full alpha while fading in clamps the value and stops the fade; the
            // AlphaRate sign check keeps this branch from running again.
            if (objSpriteTitleBackground.Alpha >= 1.0f && objSpriteTitleBackground.AlphaRate > 0)
            {
                objSpriteTitleBackground.Alpha = 1.0f;
                objSpriteTitleBackground.AlphaRate = 0.0f;

                if (Info.bSplashScreenFirstTime == true)
                    Info.objTimerController.SubscribeTimer(StartFadeOut, 1.0f, false);
            }
            else if (objSpriteTitleBackground.Alpha <= 0.0f && objSpriteTitleBackground.AlphaRate < 0)
            {
                objSpriteTitleBackground.Alpha = 0.0f;
                objSpriteTitleBackground.AlphaRate = 0.0f;

                Info.bSplashScreenFirstTime = false;

                base.MoveToScreen(typeof(scrTitle).FullName);
            }

            // A click starts the fade-out at any time. Before the fade-in has begun the alpha is
            // already 0, so the screen moves on the next frame, and a click during the fade-in
            // reverses it.
            if (FlatRedBall.Input.InputManager.Mouse.ButtonPushed(FlatRedBall.Input.Mouse.MouseButtons.LeftButton))
                StartFadeOut();
        }

        void StartFadeIn()
        {
            objSpriteTitleBackground.AlphaRate = 1.0f;
            Info.objMusicController.StartMusic();
        }

        void StartFadeOut()
        {
            objSpriteTitleBackground.AlphaRate = -1.0f;
        }
    }
}
