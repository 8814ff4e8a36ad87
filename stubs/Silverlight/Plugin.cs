// Stand-in for the browser's Silverlight plug-in, the host of the page: it creates the app from
// its entry class, raises Startup, finds the Game control on the root visual and drives it a
// frame at a time (1/60 s of game time each), hands the control's mouse (pixels, origin top-left)
// and keys to the XNA stand-in, routes an exception thrown in a frame to
// Application.UnhandledException, runs what the dispatcher queued after each frame, and raises
// Exit at the end.
using System;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace SilverlightPlugin
{
    public class Plugin
    {
        readonly Application app;
        readonly Game game;
        long frames;

        public Plugin(Type entryClass)
        {
            Mouse.State = new MouseState();
            Keyboard.State = new KeyboardState();

            app = (Application)Activator.CreateInstance(entryClass);
            app.RaiseStartup();
            game = FindGame(app.RootVisual);
            Guard(game.RunInitialize);
        }

        static Game FindGame(UIElement element)
        {
            if (element is Game) return (Game)element;
            if (element is UserControl) return FindGame(((UserControl)element).Content);
            if (element is Grid)
            {
                foreach (UIElement child in ((Grid)element).Children)
                {
                    Game game = FindGame(child);
                    if (game != null) return game;
                }
            }
            return null;
        }

        public void MoveMouse(int x, int y)
        {
            Mouse.State.X = x;
            Mouse.State.Y = y;
        }

        public void SetMouseButton(bool pressed)
        {
            Mouse.State.LeftButton = pressed ? ButtonState.Pressed : ButtonState.Released;
        }

        public void SetKey(Keys key, bool pressed)
        {
            Keyboard.State = Keyboard.State.With(key, pressed);
        }

        /// <summary>One frame: Update, then Draw, then what the dispatcher queued.</summary>
        public void Frame()
        {
            frames++;
            GameTime gameTime = new GameTime(TimeSpan.FromSeconds(frames / 60.0), TimeSpan.FromSeconds(1 / 60.0));
            Guard(delegate
            {
                game.RunUpdate(gameTime);
                game.RunDraw(gameTime);
            });
            Deployment.Current.Dispatcher.RunQueued();
        }

        public void Run(double seconds)
        {
            for (long i = (long)Math.Round(seconds * 60); i > 0; i--) Frame();
        }

        public void Exit()
        {
            app.RaiseExit();
        }

        // Unhandled, the exception stops the run; handled, the game goes on.
        void Guard(Action action)
        {
            try
            {
                action();
            }
            catch (Exception exception)
            {
                if (!app.RaiseUnhandledException(exception)) throw;
            }
        }
    }
}
