// Stand-in for SilverSprite's XNA API (Microsoft.Xna.Framework): the Game control that the host
// drives, game time, vectors and the few helpers the game calls. Nothing is drawn.
using System;
using System.Windows;
using Microsoft.Xna.Framework.Content;

namespace Microsoft.Xna.Framework
{
    /// <summary>A Silverlight control, as SilverSprite's Game is; the host calls its frame methods.</summary>
    public class Game : FrameworkElement
    {
        public Game()
        {
            Content = new ContentManager(Services);
        }

        public ContentManager Content { get; private set; }
        public GameServiceContainer Services { get; } = new GameServiceContainer();

        protected virtual void Initialize()
        {
        }

        protected virtual void Update(GameTime gameTime)
        {
        }

        protected virtual void Draw(GameTime gameTime)
        {
        }

        internal void RunInitialize()
        {
            Initialize();
        }

        internal void RunUpdate(GameTime gameTime)
        {
            Update(gameTime);
        }

        internal void RunDraw(GameTime gameTime)
        {
            Draw(gameTime);
        }
    }

    public class GameServiceContainer : IServiceProvider
    {
        public object GetService(Type serviceType)
        {
            return null;
        }
    }

    /// <summary>The graphics device is not rebuilt.</summary>
    public class GraphicsDeviceManager
    {
        public GraphicsDeviceManager(Game game)
        {
        }
    }

    public class GameTime
    {
        public GameTime(TimeSpan totalGameTime, TimeSpan elapsedGameTime)
        {
            TotalGameTime = totalGameTime;
            ElapsedGameTime = elapsedGameTime;
        }

        public TimeSpan TotalGameTime { get; private set; }
        public TimeSpan ElapsedGameTime { get; private set; }
    }

    public struct Vector3
    {
        public float X;
        public float Y;
        public float Z;

        public Vector3(float x, float y, float z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public static Vector3 Zero
        {
            get { return new Vector3(); }
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.X + b.X, a.Y + b.Y, a.Z + b.Z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
        }

        public static Vector3 operator *(Vector3 v, float f)
        {
            return new Vector3(v.X * f, v.Y * f, v.Z * f);
        }

        public static Vector3 operator *(float f, Vector3 v)
        {
            return v * f;
        }

        public static Vector3 operator /(Vector3 v, float f)
        {
            return new Vector3(v.X / f, v.Y / f, v.Z / f);
        }
    }

    public static class MathHelper
    {
        public const float PiOver2 = (float)(Math.PI / 2);

        public static float Clamp(float value, float min, float max)
        {
            return Math.Min(Math.Max(value, min), max);
        }
    }

    public struct Rectangle
    {
        public int X;
        public int Y;
        public int Width;
        public int Height;

        public Rectangle(int x, int y, int width, int height)
        {
            X = x;
            Y = y;
            Width = width;
            Height = height;
        }
    }
}

namespace Microsoft.Xna.Framework.Graphics
{
    public struct Color
    {
        public byte R;
        public byte G;
        public byte B;
        public byte A;

        public static Color Black
        {
            get { return new Color { A = 255 }; }
        }
    }
}

// Placeholders: the game's files only import these namespaces.
namespace Microsoft.Xna.Framework.GamerServices
{
    /// <summary>Placeholder: the namespace is imported, none of its types is used.</summary>
    public class Placeholder
    {
    }
}

namespace Microsoft.Xna.Framework.Media
{
    /// <summary>Placeholder: the namespace is imported, none of its types is used.</summary>
    public class Placeholder
    {
    }
}

namespace SilverSpriteCore
{
    /// <summary>Placeholder: the namespace is imported, none of its types is used.</summary>
    public class Placeholder
    {
    }
}
