/*
 * Draws the HUD backdrop and a laser-charge bar whose opacity follows the player ship's loaded
 * laser value on every Update. Destroy removes both sprites.
 */
using Microsoft.Xna.Framework;

using FlatRedBall;

using HyperDodgeSpaceStuff.GameObjects;

namespace HyperDodgeSpaceStuff.NonGameObjects
{
    public class HUDController
    {
        private PlayerShip objPlayerShip;

        private Sprite objSpriteHUD;
        private Sprite objSpriteLaserBar;

        public HUDController(PlayerShip objPlayerShip)
        {
            this.objPlayerShip = objPlayerShip;

            objSpriteHUD = new Sprite();
            objSpriteHUD.Texture = ContentCentre.texHUDBack;
            objSpriteHUD.Z = 0.1f;
            objSpriteHUD.ScaleX = ContentCentre.texHUDBack.Width * 0.5f; //base unit
            objSpriteHUD.ScaleY = ContentCentre.texHUDBack.Height * 0.5f; //base unit
            // Added as a manual sprite, which the engine does not update automatically each frame,
            // unlike the bar added through AddSprite.
            SpriteManager.AddManualSprite(objSpriteHUD);

            objSpriteLaserBar=SpriteManager.AddSprite(ContentCentre.texLaserBar);
            objSpriteLaserBar.Y = -72.0f;
            objSpriteLaserBar.Z = 0.12f;
            objSpriteLaserBar.ScaleX = objSpriteLaserBar.Texture.Width * 0.5f; //base unit
            objSpriteLaserBar.ScaleY = objSpriteLaserBar.Texture.Height * 0.5f; //base unit
            objSpriteLaserBar.Alpha = 0;
        }

        public void Destroy()
        {
            SpriteManager.RemoveSprite(objSpriteHUD);
            SpriteManager.RemoveSprite(objSpriteLaserBar);
        }

        public void Update()
        {
            // Below 1 the bar stays faint at loaded times 0.2, e.g. 0.5 gives 0.1. At 1 or more it
            // jumps to 0.7, so a full charge stands out.
            if (objPlayerShip._LaserLoaded < 1)
            {
                objSpriteLaserBar.Alpha = objPlayerShip._LaserLoaded * 0.2f;
            }
            else
            {
                objSpriteLaserBar.Alpha = 0.7f;
            }
        }
    }
}
