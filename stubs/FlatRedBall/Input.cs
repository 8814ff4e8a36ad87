// Stand-in for FlatRedBall's input: each frame it reads the XNA mouse and keyboard that the host
// set, so a button or key is "pushed" only on the frame it goes down, and turns the control's
// pixels (origin top-left, y down) into world units (origin at the camera, y up).
using FlatRedBall.Math.Geometry;
using Microsoft.Xna.Framework.Input;
using XnaKeyboard = Microsoft.Xna.Framework.Input.Keyboard;
using XnaMouse = Microsoft.Xna.Framework.Input.Mouse;

namespace FlatRedBall.Input
{
    public static class InputManager
    {
        public static Mouse Mouse { get; internal set; } = new Mouse();
        public static Keyboard Keyboard { get; internal set; } = new Keyboard();
    }

    public class Mouse
    {
        public enum MouseButtons
        {
            LeftButton
        }

        MouseState now;
        MouseState before;

        internal void Update()
        {
            before = now;
            now = XnaMouse.GetState();
        }

        public bool ButtonPushed(MouseButtons button)
        {
            return now.LeftButton == ButtonState.Pressed && before.LeftButton == ButtonState.Released;
        }

        public float WorldXAt(float z, Camera camera)
        {
            return camera.X + now.X - camera.DestinationRectangle.Width / 2f;
        }

        public float WorldYAt(float z, Camera camera)
        {
            return camera.Y + camera.DestinationRectangle.Height / 2f - now.Y;
        }

        public bool IsOn(AxisAlignedRectangle rectangle)
        {
            return System.Math.Abs(WorldXAt(0, SpriteManager.Camera) - rectangle.X) <= rectangle.ScaleX
                && System.Math.Abs(WorldYAt(0, SpriteManager.Camera) - rectangle.Y) <= rectangle.ScaleY;
        }
    }

    public class Keyboard
    {
        KeyboardState now;
        KeyboardState before;

        internal void Update()
        {
            before = now;
            now = XnaKeyboard.GetState();
        }

        public bool KeyPushed(Keys key)
        {
            return now.IsKeyDown(key) && !before.IsKeyDown(key);
        }
    }
}
