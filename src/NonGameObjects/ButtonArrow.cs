/*
 * Builds an outline button with an arrow icon stacked just above it that calls the given method
 * when pressed. The icon follows the button through attachment and is removed before the base
 * button in Destroy.
 */
using Microsoft.Xna.Framework;
using FlatRedBall;

namespace HyperDodgeSpaceStuff.NonGameObjects
{
    public class ButtonArrow : ButtonBasic
    {
        private Sprite objArrow;

        public ButtonArrow(float fX, float fY, VoidNoArguments delMethodToCall)
            : base(fX, fY, 0.2f, ContentCentre.texButtonOutline.Width / 2, ContentCentre.texButtonOutline.Height / 2, ContentCentre.texButtonOutline, ContentCentre.texButtonOutlineH)
        {
            objArrow = SpriteManager.AddSprite(ContentCentre.texButtonArrow);
            objArrow.RelativeZ = 0.01f;
            objArrow.AttachTo(this);
            objArrow.ScaleX = ContentCentre.texButtonArrow.Width / 2; //base unit
            objArrow.ScaleY = ContentCentre.texButtonArrow.Height / 2; //base unit

            SetDelegateForPress(delMethodToCall);
        }

        public override void Destroy()
        {
            SpriteManager.RemoveSprite(objArrow);

            base.Destroy();
        }

    }
}
