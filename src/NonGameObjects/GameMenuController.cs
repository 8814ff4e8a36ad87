/*
 * Builds and drives the in-game menu: a background, a start button, a back arrow, the sound/music
 * toggle, and three texts for the last run time, the saved HyperTime and the best time. The owner
 * passes two callbacks. Whichever of start or back fires first deactivates the menu and calls its
 * callback once, and later presses are ignored. Update must run each frame to poll the buttons and
 * the Escape key and to animate the HyperTime pulse and best-time blink, which keep going after
 * deactivation. Destroy removes every sprite, button and text.
 */
using System;
using Microsoft.Xna.Framework;
using FlatRedBall;
using FlatRedBall.Input;
using FlatRedBall.Graphics;
using FlatRedBall.Math;

using HyperDodgeSpaceStuff.GameObjects;
using HyperDodgeSpaceStuff.GameObjects.Basics;

namespace HyperDodgeSpaceStuff.NonGameObjects
{
    public class GameMenuController
    {
        public delegate void VoidNoArguments();

        //private delegate
        private VoidNoArguments delCallWhenStart;
        private VoidNoArguments delCallWhenBack;

        /// <summary>
        /// Gates button polling and both callbacks; it is set true at the end of construction and
        /// cleared for good by the first start or back action.
        /// </summary>
        private Boolean bActive;

        private ExtendedSprite objSpriteBack;
        private ButtonBasic objButtonStart;
        private ButtonArrow objButtonArrow;
        private ButtonSoundMusic objButtonSoundMusic;

        private Text objTextLastTime;
        private Text objTextHyperTime;
        private Text objTextBestTime;

        private Boolean bFlickerHyperTime;
        private Boolean bFlickerBestTime;
        /// <summary>
        /// TimeManager time of the last best-time visibility toggle.
        /// </summary>
        private Double dLastFlickerBestTime;

        public GameMenuController(VoidNoArguments callWhenStart, VoidNoArguments callWhenBack)
        {
            //delegate
            delCallWhenStart = callWhenStart;
            delCallWhenBack = callWhenBack;

            objSpriteBack = new ExtendedSprite(0.0f,0.0f,0.0f,ContentCentre.texGameMenuBack);

            objButtonStart = new ButtonBasic(0.0f, 0.0f, 0.1f, 85.0f, 32.0f, ContentCentre.texGameMenuButtonStart, ContentCentre.texGameMenuButtonStartH);
            objButtonStart.SetDelegateForPress(OnStartButtonPressed);

            // The back arrow and the sound toggle sit on either side near the bottom, at the same
            // height.
            objButtonArrow = new ButtonArrow(-180.0f,-220.0f,OnBackPressed);
            objButtonSoundMusic = new ButtonSoundMusic(180.0f,-220.0f);

            objTextLastTime = new Text();
            objTextLastTime.Y = 90;
            objTextLastTime.Z = 0.1f;
            objTextLastTime.Spacing = 0.6f;
            objTextLastTime.HorizontalAlignment = HorizontalAlignment.Center;
            // Zero or less shows a prompt instead of a time, which covers the case where no run
            // has finished yet.
            if (Info.dLastTime > 0)
            {
                objTextLastTime.DisplayText = HelperClass.ConvertTimeToString(Info.dLastTime);
            }
            else
            {
                objTextLastTime.DisplayText = "Survive...";
            }
            objTextLastTime.SetPixelPerfectScale(SpriteManager.Camera);
            TextManager.AddText(objTextLastTime);

            objTextHyperTime = new Text();
            objTextHyperTime.Y = 50.0f;
            objTextHyperTime.Z = 0.1f;
            objTextHyperTime.Spacing = 0.6f;
            objTextHyperTime.HorizontalAlignment = HorizontalAlignment.Center;
            objTextHyperTime.DisplayText = "HyperTime :  " + HelperClass.ConvertTimeToString(Info.dHyperTime);
            // With no stored HyperTime the text stays dim at 0.3 alpha; otherwise it starts fading
            // down and pulses in Update.
            if (Info.dHyperTime == 0)
            {
                objTextHyperTime.Alpha = 0.3f;
                bFlickerHyperTime = false;
            }
            else
            {
                objTextHyperTime.AlphaRate = -1.0f;
                bFlickerHyperTime = true;
            }
            objTextHyperTime.Red = 0.23046875f;
            objTextHyperTime.Green = 0.97265625f;
            objTextHyperTime.Blue = 0.99609375f;
            objTextHyperTime.ColorOperation = ColorOperation.ModulateBlend;
            objTextHyperTime.SetPixelPerfectScale(SpriteManager.Camera);
            TextManager.AddText(objTextHyperTime);

            objTextBestTime = new Text();
            objTextBestTime.Y = -52.0f;
            objTextBestTime.Z = 0.1f;
            objTextBestTime.Spacing = 0.6f;
            objTextBestTime.HorizontalAlignment = HorizontalAlignment.Center;
            // Without a best time the text stays empty but is still added, so Destroy can remove
            // it unconditionally.
            if (Info.dBestTime > 0)
            {
                objTextBestTime.DisplayText = ("YOUR BEST TIME" + "\n     " + HelperClass.ConvertTimeToString(Info.dBestTime));
            }
            objTextBestTime.SetPixelPerfectScale(SpriteManager.Camera);
            TextManager.AddText(objTextBestTime);
            // Blinks only when the run just finished equals the stored best, i.e. it matched the
            // record.
            if (Info.dBestTime == Info.dLastTime && Info.dLastTime > 0)
            {
                bFlickerBestTime = true;
                dLastFlickerBestTime = TimeManager.CurrentTime;
            }
            else
            {
                bFlickerBestTime = false;
            }

            bActive = true;
        }

        public void Destroy()
        {
            objSpriteBack.Destroy();
            objButtonStart.Destroy();
            objButtonArrow.Destroy();
            objButtonSoundMusic.Destroy();
            TextManager.RemoveText(objTextLastTime);
            TextManager.RemoveText(objTextHyperTime);
            TextManager.RemoveText(objTextBestTime);
        }

        public void Update()
        {
            if (bActive == true)
            {
                objButtonStart.Update();
                // When the arrow's Update returns true the method returns at once, skipping the
                // sound button, Escape and both text animations for that frame.
                if (objButtonArrow.Update() == true)
                    return;
                objButtonSoundMusic.Update();
                // Escape acts like the back arrow and also ends this frame's update.
                if (InputManager.Keyboard.KeyPushed(Microsoft.Xna.Framework.Input.Keys.Escape))
                {
                    OnBackPressed();
                    return;
                }
            }

            if (bFlickerHyperTime == true)
            {
                // Bounces alpha between 0.3 and 1 at one unit per second, clamping and reversing
                // at each end, so a full pulse takes about 1.4 s.
                if (objTextHyperTime.Alpha < 0.3f && objTextHyperTime.AlphaRate < 0)
                {
                    objTextHyperTime.Alpha = 0.3f;
                    objTextHyperTime.AlphaRate = 1.0f;
                }
                else if (objTextHyperTime.Alpha >= 1.0f && objTextHyperTime.AlphaRate > 0)
                {
                    objTextHyperTime.Alpha = 1.0f;
                    objTextHyperTime.AlphaRate = -1.0f;
                }
            }

            // Toggles visibility every 0.2 s, which is about 2.5 on-off blinks per second.
            if (bFlickerBestTime == true && TimeManager.CurrentTime > (dLastFlickerBestTime + 0.20d))
            {
                objTextBestTime.Visible = !objTextBestTime.Visible;
                dLastFlickerBestTime = TimeManager.CurrentTime;
            }
        }

        void OnStartButtonPressed()
        {
            // bActive is cleared before the callback, so a second press or Escape arriving later
            // cannot fire another callback.
            if (bActive == true)
            {
                bActive = false;
                delCallWhenStart();
            }
        }

        void OnBackPressed()
        {
            // Shared by the arrow button and the Escape key, and guarded the same way as start.
            if (bActive == true)
            {
                bActive = false;
                delCallWhenBack();
            }
        }
    }
}
