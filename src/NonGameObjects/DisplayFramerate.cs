/*
 * Shows the update rate and draw rate from Info.objFramerate as two text lines attached to the
 * camera near its upper-right corner. Build it once, call Update each frame to refresh the
 * strings, and call Destroy to remove both texts from TextManager.
 */
using FlatRedBall;
using FlatRedBall.Graphics;
using FlatRedBall.Math;

namespace HyperDodgeSpaceStuff.NonGameObjects
{
    public class DisplayFramerate
    {
        private FlatRedBall.Graphics.Text objTextUpdate;
        private FlatRedBall.Graphics.Text objTextDraw;

        #region Constructors & Deletion

        public DisplayFramerate()
        {
            objTextUpdate = new FlatRedBall.Graphics.Text();
            // Pixel-perfect scale makes one world unit one screen pixel, so the pixel offsets
            // below place the text.
            objTextUpdate.SetPixelPerfectScale(FlatRedBall.SpriteManager.Camera);
            objTextUpdate.Spacing = 0.6f;
            FlatRedBall.Graphics.TextManager.AddText(objTextUpdate, FlatRedBall.SpriteManager.Camera);


            objTextDraw = new FlatRedBall.Graphics.Text();
            objTextDraw.SetPixelPerfectScale(FlatRedBall.SpriteManager.Camera);
            objTextDraw.Spacing = 0.6f;
            FlatRedBall.Graphics.TextManager.AddText(objTextDraw, FlatRedBall.SpriteManager.Camera);

            //Attach to camera
            objTextUpdate.X = SpriteManager.Camera.X;
            objTextUpdate.Y = SpriteManager.Camera.Y;
            objTextUpdate.AttachTo(SpriteManager.Camera, true);

            // Half the viewport size reaches the corner from the camera centre. For an 800x600
            // viewport, RelativeX = 330 and RelativeY = 270, which puts the text 70 units left of
            // the right edge and 30 units below the top.
            objTextUpdate.RelativeX = (SpriteManager.Camera.DestinationRectangle.Width * 0.5f) - 70;
            objTextUpdate.RelativeY = (SpriteManager.Camera.DestinationRectangle.Height * 0.5f) - 30;



            objTextDraw.X = SpriteManager.Camera.X;
            objTextDraw.Y = SpriteManager.Camera.Y;
            objTextDraw.AttachTo(SpriteManager.Camera, true);

            objTextDraw.RelativeX = (SpriteManager.Camera.DestinationRectangle.Width * 0.5f) - 70;
            // The draw line sits 20 units below the update line.
            objTextDraw.RelativeY = (SpriteManager.Camera.DestinationRectangle.Height * 0.5f) - 50;
        }

        public void Destroy()
        {
            TextManager.RemoveText(objTextDraw);
            TextManager.RemoveText(objTextUpdate);
        }
        #endregion

        public void Update()
        {
            // The strings are rebuilt on every call, but the counts change only once per second.
            objTextUpdate.DisplayText = Info.objFramerate.FramerateUpdate.ToString() + " FPS / U";
            objTextDraw.DisplayText = Info.objFramerate.FramerateDraw.ToString() + " FPS / D";

        }
    }
}
