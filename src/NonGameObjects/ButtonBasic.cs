/*
 * A clickable sprite that shows a normal or a hover texture depending on whether the mouse is over
 * an invisible rectangle attached to it. Update is meant to run every frame: it first updates the
 * hover state, then treats a left-button push as a press only while the button is hovered and
 * active. ButtonPressed plays a sound, deactivates the button and calls the delegate given to
 * SetDelegateForPress. No later press is reported until ReActivate is called.
 */
using System.Collections.Generic;

using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using FlatRedBall;
using FlatRedBall.Input;
using FlatRedBall.Math.Geometry;

using HyperDodgeSpaceStuff.GameObjects.Basics;

namespace HyperDodgeSpaceStuff.NonGameObjects
{
    public class ButtonBasic: ExtendedSprite
    {

        #region Delegates

        public delegate void VoidNoArguments();

        #endregion


        #region Constructors & Deletion

        private AxisAlignedRectangle objCollider;
        private Texture2D texNormal;
        private Texture2D texHovered;
        private bool bIsActive;
        private bool bIsHovered;

        public ButtonBasic(float fX, float fY, float fZ,
            float fColliderScaleX, float fColliderScaleY,
            Texture2D texButtonNormal, Texture2D texButtonHover) :
            base(fX, fY, fZ, texButtonNormal)
        {
            bIsHovered = false;
            bIsActive = true;

            texNormal = texButtonNormal;
            texHovered = texButtonHover;

            // The collider is registered with ShapeManager and attached to the sprite, so it
            // follows the sprite; its size comes from the constructor arguments rather than from
            // the texture.
            objCollider = ShapeManager.AddAxisAlignedRectangle();
            objCollider.AttachTo(this, false);
            objCollider.ScaleX = fColliderScaleX;
            objCollider.ScaleY = fColliderScaleY;
            // Hidden so it only serves the mouse hit test in Update.
            objCollider.Visible = false;
        }

        public override void Destroy()
        {

            // The collider is registered separately from the sprite, so it is removed here before
            // the base class removes the sprite.
            ShapeManager.Remove(objCollider);

            base.Destroy();
        }
        #endregion

        #region Update

        public virtual bool Update()
        {
            bool bWasPressed = false;

            // Textures change only when the hover state flips, so ChangeSprite and the hover sound
            // run once per entry or exit, not every frame.
            if (InputManager.Mouse.IsOn(objCollider))
            {
                //Check if we need to hover the button
                if (!bIsHovered)
                {
                    if (Info.bSoundFX) { ContentCentre.sndButtonHover.Play(Info.fSoundVolume); } //Play sound for hovering
                    ChangeSprite(texHovered);
                    bIsHovered = true;
                }
            }
            else //Else, we need to NOT be hovered
            {
                if (bIsHovered) //If still hovered, return to normal
                {
                    ChangeSprite(texNormal);
                    bIsHovered = false;
                }
            }

            //And finally check whether the button was pressed
            if (InputManager.Mouse.ButtonPushed(FlatRedBall.Input.Mouse.MouseButtons.LeftButton)
                && bIsHovered && bIsActive)
            {
                // Hover is updated above in the same call, so a click counts on the frame the
                // cursor arrives; while the button is inactive, clicks return false.
                bWasPressed = true;
                ButtonPressed();
            }

            // Callers can use this to skip their own click handling for the same frame.
            return bWasPressed;
        }



        #endregion

        #region Properties

        public bool _IsHovered
        {
            get { return bIsHovered; }
        }

        public bool _IsActive
        {
            get { return bIsActive; }
        }

        #endregion

        #region Thing that happens when pressed

        private VoidNoArguments delOnPressed;

        public void SetDelegateForPress(VoidNoArguments delMethodToCall)
        {
            delOnPressed = delMethodToCall;
        }

        public void ReActivate()
        {
            bIsActive = true;
        }

        protected virtual void ButtonPressed()
        {
            //Deactivate button (we don't want anymore input)
            if (Info.bSoundFX) { ContentCentre.sndButtonPressed.Play(Info.fSoundVolume); } //play sound
            // The button is deactivated before the delegate runs, so the delegate may call
            // ReActivate to accept presses again.
            bIsActive = false;

            // With no delegate set, a press still plays the sound and deactivates the button.
            if (delOnPressed != null)
            {
                delOnPressed();
            }
        }

        #endregion

    }
}
