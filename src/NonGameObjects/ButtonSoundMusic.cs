/*
 * Adds a button whose icon shows and cycles three audio settings held in the shared Info flags:
 * sound and music, sound only, and all off. Update picks the icon from the flags on every call
 * before running the base update, and a press advances the cycle.
 */
using Microsoft.Xna.Framework;
using FlatRedBall;

namespace HyperDodgeSpaceStuff.NonGameObjects
{
    public class ButtonSoundMusic : ButtonBasic
    {
        private Sprite objIcon;

        public ButtonSoundMusic(float fX, float fY)
            : base(fX, fY, 0.2f, ContentCentre.texButtonOutline.Width / 2, ContentCentre.texButtonOutline.Height / 2, ContentCentre.texButtonOutline, ContentCentre.texButtonOutlineH)
        {
            objIcon = SpriteManager.AddSprite(ContentCentre.texButtonSoundMusic2);
            objIcon.RelativeZ = 0.01f;
            objIcon.AttachTo(this);
            objIcon.ScaleX = ContentCentre.texButtonSoundMusic2.Width / 2; //base unit
            objIcon.ScaleY = ContentCentre.texButtonSoundMusic2.Height / 2; //base unit
        }

        public override void Destroy()
        {
            SpriteManager.RemoveSprite(objIcon);

            base.Destroy();
        }

        public override bool Update()
        {
            // Sound off shows the third icon regardless of the music flag.
            if (Info.bSoundFX == true)
            {
                if (Info.bMusic == true)
                    objIcon.Texture = ContentCentre.texButtonSoundMusic2;
                else
                    objIcon.Texture = ContentCentre.texButtonSoundMusic1;
            }
            else
                objIcon.Texture = ContentCentre.texButtonSoundMusic0;

            return base.Update();
        }

        protected override void ButtonPressed()
        {
            // Both on becomes sound only, with the music stopped. Sound only becomes all off. All
            // off turns both back on and restarts the music. Music on with sound off is handled
            // like the first case.
            if (Info.bMusic == true)
            {
                Info.bMusic = false;
                Info.objMusicController.StopMusic();
            }
            else if (Info.bSoundFX == true)
                Info.bSoundFX = false;
            else
            {
                Info.bSoundFX = true;
                Info.bMusic = true;
                Info.objMusicController.StartMusic();
            }

            base.ButtonPressed();
            ReActivate();
        }
    }
}
