/*
 * Shows a centred "Loading..." text, loads all shared content after 0.2 s, fades the text out, and
 * then moves to the splash screen.
 */
using System;
using Microsoft.Xna.Framework;
using FlatRedBall;
using FlatRedBall.Graphics;

using HyperDodgeSpaceStuff.NonGameObjects;

namespace HyperDodgeSpaceStuff.Screens
{
    public class scrLoading : Screen
    {
        private const string strContentManagerLoading = "ScreenLoadingContentManager";

        Text objText;

        double dTimeStarted;
        Boolean bDoneLoading;

        public scrLoading()
            : base(strContentManagerLoading)
        {

        }

        public override void Initialize()
        {
            base.Initialize();

            objText = new Text();
            objText.Spacing = 0.6f;
            objText.HorizontalAlignment = HorizontalAlignment.Center;
            objText.DisplayText = "Loading...";
            objText.SetPixelPerfectScale(SpriteManager.Camera);
            TextManager.AddText(objText);

            dTimeStarted = TimeManager.CurrentTime;
            bDoneLoading = false;
        }

        public override void Destroy()
        {
            TextManager.RemoveText(objText);

            base.Destroy();
        }

        public override void Activity(bool firstTimeCalled)
        {
            base.Activity(firstTimeCalled);

            // Because of the 0.2 s wait, the text has been shown for some frames before the load
            // call runs; bDoneLoading keeps LoadContent from running twice.
            if (bDoneLoading == false && TimeManager.CurrentTime > dTimeStarted + 0.20d)
            {
                ContentCentre.LoadContent();

                // At -2 per second a fully opaque text is gone in half a second.
                objText.AlphaRate = -2.0f;
                bDoneLoading = true;
            }
            else if (bDoneLoading == true && objText.Alpha <= 0.0d)
            {
                // The alpha is clamped to 0 and the fade stopped before leaving the screen.
                objText.Alpha = 0.0f;
                objText.AlphaRate = 0.0f;

                MoveToScreen(typeof(scrSplash).FullName);
            }
        }

    }
}
