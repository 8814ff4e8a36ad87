// Stand-in for FlatRedBall's services: start-up, the per-frame update that really moves what the
// managers hold, time, content loading (PNG textures, the .emix emitters) and graphics options.
// The renderer is not rebuilt: Draw draws nothing, and Renderer.DescribeScene lists in words what
// would be seen, for the host to print.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using FlatRedBall.Graphics;
using FlatRedBall.Graphics.Particle;
using FlatRedBall.Input;
using FlatRedBall.IO;
using FlatRedBall.Math.Geometry;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace FlatRedBall
{
    public static class FlatRedBallServices
    {
        public static Game Game { get; private set; }
        public static GraphicsOptions GraphicsOptions { get; private set; }
        public static Random Random { get; } = new Random();

        /// <summary>Starts the engine afresh: empty managers, time 0, a camera of the options' resolution.</summary>
        public static void InitializeFlatRedBall(Game game, GraphicsDeviceManager graphics, GraphicsOptions graphicsOptions)
        {
            Game = game;
            GraphicsOptions = graphicsOptions;
            TimeManager.Update(new GameTime(TimeSpan.Zero, TimeSpan.Zero));
            InputManager.Mouse = new Mouse();
            InputManager.Keyboard = new Keyboard();
            SpriteManager.Camera = new Camera();
            SpriteManager.Camera.DestinationRectangle = new Rectangle(0, 0, graphicsOptions.ResolutionWidth, graphicsOptions.ResolutionHeight);
            SpriteManager.PositionedObjects.Clear();
            SpriteManager.AutomaticSprites.Clear();
            SpriteManager.ManualSprites.Clear();
            SpriteManager.Particles.Clear();
            TextManager.Texts.Clear();
            ShapeManager.Shapes.Clear();
        }

        /// <summary>
        /// Time and input first, then every managed object moves, then each attached object is
        /// placed at its parent, then spent particles are removed.
        /// </summary>
        public static void Update(GameTime gameTime)
        {
            TimeManager.Update(gameTime);
            InputManager.Mouse.Update();
            InputManager.Keyboard.Update();

            List<PositionedObject> managed = SpriteManager.PositionedObjects
                .Concat(SpriteManager.AutomaticSprites).Concat(TextManager.Texts).Concat(ShapeManager.Shapes).ToList();
            foreach (PositionedObject positionedObject in managed) positionedObject.TimedActivity(TimeManager.SecondDifference);
            foreach (PositionedObject positionedObject in managed) positionedObject.ForceUpdateDependencies();

            SpriteManager.RemoveSpentParticles();
        }

        public static void Draw()
        {
        }

        /// <summary>A texture (PNG) or an EmitterList (.emix) under FileManager.RelativeDirectory.</summary>
        public static T Load<T>(string assetName, string contentManagerName)
        {
            string path = Path.GetFullPath((FileManager.RelativeDirectory + assetName).Replace('\\', '/'));
            if (typeof(T) == typeof(EmitterList)) return (T)(object)EmitterList.FromFile(path);
            return (T)(object)new Texture2D(path);
        }
    }

    public static class TimeManager
    {
        public static double CurrentTime { get; private set; }
        public static float SecondDifference { get; private set; }

        internal static void Update(GameTime gameTime)
        {
            CurrentTime = gameTime.TotalGameTime.TotalSeconds;
            SecondDifference = (float)gameTime.ElapsedGameTime.TotalSeconds;
        }
    }
}

namespace FlatRedBall.IO
{
    public static class FileManager
    {
        /// <summary>Starts at the program's folder; backslashes are folder separators.</summary>
        public static string RelativeDirectory = AppContext.BaseDirectory;
    }
}

namespace FlatRedBall.Graphics
{
    public class GraphicsOptions
    {
        internal int ResolutionWidth;
        internal int ResolutionHeight;

        public Color BackgroundColor { get; set; }

        public void SetResolution(int width, int height)
        {
            ResolutionWidth = width;
            ResolutionHeight = height;
        }

        // The device is not rebuilt, so there is no reset to hold back.
        public void SuspendDeviceReset()
        {
        }

        public void ResumeDeviceReset()
        {
        }
    }

    public static class Renderer
    {
        public static bool UseRenderTargets;

        /// <summary>
        /// What would be seen, back to front: each visible sprite by its texture's file name, then
        /// each visible text, with position and alpha.
        /// </summary>
        public static List<string> DescribeScene()
        {
            List<string> lines = new List<string>();
            foreach (Sprite sprite in SpriteManager.AutomaticSprites.Concat(SpriteManager.ManualSprites).OrderBy(s => s.Z))
            {
                if (sprite.Visible && sprite.Alpha > 0 && sprite.Texture != null)
                    lines.Add("sprite " + sprite.Texture.Name + Where(sprite, sprite.Alpha));
            }
            foreach (Text text in TextManager.Texts)
            {
                if (text.Visible && text.Alpha > 0 && !string.IsNullOrEmpty(text.DisplayText))
                    lines.Add("text \"" + text.DisplayText.Replace("\n", "\\n") + "\"" + Where(text, text.Alpha));
            }
            return lines;
        }

        static string Where(PositionedObject positionedObject, float alpha)
        {
            return string.Format(CultureInfo.InvariantCulture, " at {0:0.#}, {1:0.#} alpha {2:0.##}", positionedObject.X, positionedObject.Y, alpha);
        }
    }
}

// Placeholders: the game's files only import these namespaces.
namespace FlatRedBall.AI.Pathfinding
{
    /// <summary>Placeholder: the namespace is imported, none of its types is used.</summary>
    public class Placeholder
    {
    }
}

namespace FlatRedBall.Instructions
{
    /// <summary>Placeholder: the namespace is imported, none of its types is used.</summary>
    public class Placeholder
    {
    }
}

namespace FlatRedBall.Graphics.Model
{
    /// <summary>Placeholder: the namespace is imported, none of its types is used.</summary>
    public class Placeholder
    {
    }
}

namespace FlatRedBall.Math
{
    /// <summary>Placeholder: the namespace is imported, none of its types is used.</summary>
    public class Placeholder
    {
    }
}
