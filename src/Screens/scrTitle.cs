using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

using FlatRedBall;
using FlatRedBall.Input;

using HyperDodgeSpaceStuff.GameObjects.Basics;
using HyperDodgeSpaceStuff.NonGameObjects;


namespace HyperDodgeSpaceStuff.Screens
{
	/// <summary>
	/// Title screen. A left click anywhere starts the game, unless that click pressed the arrow or
	/// the sound/music button.
	/// </summary>
	public class scrTitle : Screen
	{

        private const string strContentManagerTitle = "ScreenTitleContentManager";


        private ExtendedSprite objSpriteTitleBackground;
        private ExtendedSprite objSpriteTitleBackgroundText;
        private double dTimeLastFlicker;
        private bool bActive;
        private ButtonArrow objButtonArrow;
        private ButtonSoundMusic objButtonSoundMusic;
        

		public scrTitle() : base(strContentManagerTitle)
		{
		}

        public override void Initialize()
        {
            base.Initialize();

            if (Info.bSoundFX) { ContentCentre.sndMenuEnter.Play(Info.fSoundVolume); } //Play sound

            
            objSpriteTitleBackground = new ExtendedSprite(0, 0, 0f, ContentCentre.texTitleScreen); //Create background
            objSpriteTitleBackgroundText = new ExtendedSprite(0, 0, 0.1f, ContentCentre.texTitleScreenText); //Create text for background
            objButtonArrow = new ButtonArrow(-180, -220, OnButtonArrowClick); //Create the arrow
            objButtonSoundMusic = new ButtonSoundMusic(180, -220); //Create the sound/music button

            // The flicker clock starts now, so the text first toggles about half a second after
            // the screen opens.
            dTimeLastFlicker = FlatRedBall.TimeManager.CurrentTime; //Set time of next flicker
            // Guards the screen change so MoveToScreen for the game is requested only once, even
            // if clicks keep arriving before the switch.
            bActive = true;

        }




        public override void Destroy()
		{
            objSpriteTitleBackground.Destroy();
            objSpriteTitleBackgroundText.Destroy();
            objButtonArrow.Destroy();
            objButtonSoundMusic.Destroy();

            base.Destroy();
		}

		public override void Activity(bool firstTimeCalled)
		{
            base.Activity(firstTimeCalled);

            //First check if it's time to flicker the text
            if (FlatRedBall.TimeManager.CurrentTime > dTimeLastFlicker + 0.5)
            {
                // Each toggle restarts the half-second wait from the current time, so the text is
                // shown and hidden for roughly 0.5 s each.
                objSpriteTitleBackgroundText.Visible = !objSpriteTitleBackgroundText.Visible;
                dTimeLastFlicker = FlatRedBall.TimeManager.CurrentTime;
            }

            // The arrow is checked first, and the sound/music button is skipped once the arrow
            // reports a press. This stops one click from pressing both buttons or also starting
            // the game.
            bool bNoAction; //To whether to continue and perform continue actions; turns true if a button was pushed (arrow, or sound/music)

            //arrow
            bNoAction = objButtonArrow.Update();

            //sound/music
            if (!bNoAction) { bNoAction = objButtonSoundMusic.Update(); }
            
            //If we did not receive any forwarding, and the mouse is pushed, and we are still active, move to next screen to enter game
            if (!bNoAction && FlatRedBall.Input.InputManager.Mouse.ButtonPushed(FlatRedBall.Input.Mouse.MouseButtons.LeftButton) && bActive)
            {
                bActive = false;
                MoveToScreen(typeof(scrGame).FullName); //Move to game!
            }
		}

        /// <summary>
        /// Any press leaves the arrow inactive, and its Update returns true, so the same click
        /// cannot also start the game.
        /// </summary>
        private void OnButtonArrowClick()
        {
            //If the arrow button is pushed, load this:
            MoveToScreen(typeof(scrSplash).FullName);
        }
	}
}
