// Stand-in for FlatRedBall's positioned objects, sprites, texts, the camera and the managers that
// hold them. Managed objects move each FlatRedBallServices.Update: velocity from acceleration,
// position from velocity, alpha by its rate kept within 0 to 1; an attached object moves by its
// relative values and stands at its parent's position plus its relative position.
using System.Collections.Generic;
using FlatRedBall.Graphics;
using FlatRedBall.Graphics.Animation;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace FlatRedBall
{
    public class PositionedObject
    {
        public Vector3 Position;
        public Vector3 Velocity;
        public Vector3 Acceleration;
        public Vector3 RelativePosition;
        public Vector3 RelativeVelocity;
        public Vector3 RelativeAcceleration;

        public float X { get { return Position.X; } set { Position.X = value; } }
        public float Y { get { return Position.Y; } set { Position.Y = value; } }
        public float Z { get { return Position.Z; } set { Position.Z = value; } }
        public float XVelocity { get { return Velocity.X; } set { Velocity.X = value; } }
        public float YVelocity { get { return Velocity.Y; } set { Velocity.Y = value; } }
        public float XAcceleration { get { return Acceleration.X; } set { Acceleration.X = value; } }
        public float YAcceleration { get { return Acceleration.Y; } set { Acceleration.Y = value; } }
        public float RelativeX { get { return RelativePosition.X; } set { RelativePosition.X = value; } }
        public float RelativeY { get { return RelativePosition.Y; } set { RelativePosition.Y = value; } }
        public float RelativeZ { get { return RelativePosition.Z; } set { RelativePosition.Z = value; } }
        public float RelativeXVelocity { get { return RelativeVelocity.X; } set { RelativeVelocity.X = value; } }
        public float RelativeYVelocity { get { return RelativeVelocity.Y; } set { RelativeVelocity.Y = value; } }
        public float RelativeXAcceleration { get { return RelativeAcceleration.X; } set { RelativeAcceleration.X = value; } }
        public float RelativeYAcceleration { get { return RelativeAcceleration.Y; } set { RelativeAcceleration.Y = value; } }
        public float RotationZ { get; set; }
        public float RelativeRotationZ { get; set; }

        public PositionedObject Parent { get; private set; }

        /// <summary>True keeps the world position (the relative one is worked out), false keeps the relative one.</summary>
        public void AttachTo(PositionedObject parent, bool changeRelative = false)
        {
            Parent = parent;
            if (changeRelative) RelativePosition = Position - parent.Position;
        }

        public void ForceUpdateDependencies()
        {
            if (Parent == null) return;
            Parent.ForceUpdateDependencies();
            // Rotation plays no part here: neither the parent's RotationZ nor RelativeRotationZ
            // turns the relative position or sets RotationZ, unlike FlatRedBall, which rotates the
            // relative position by the parent's rotation.
            Position = Parent.Position + RelativePosition;
        }

        internal virtual void TimedActivity(float seconds)
        {
            if (Parent == null)
            {
                Velocity += Acceleration * seconds;
                Position += Velocity * seconds;
            }
            else
            {
                RelativeVelocity += RelativeAcceleration * seconds;
                RelativePosition += RelativeVelocity * seconds;
            }
        }
    }

    /// <summary>What a sprite and a text share in this stand-in: colour, alpha and visibility.</summary>
    public class ColoredObject : PositionedObject
    {
        public float Alpha { get; set; } = 1;
        public float AlphaRate { get; set; }
        public float Red { get; set; }
        public float Green { get; set; }
        public float Blue { get; set; }
        public ColorOperation ColorOperation { get; set; }
        public bool Visible { get; set; } = true;

        internal override void TimedActivity(float seconds)
        {
            base.TimedActivity(seconds);
            Alpha = MathHelper.Clamp(Alpha + AlphaRate * seconds, 0, 1);
        }
    }

    public class Sprite : ColoredObject
    {
        public Texture2D Texture { get; set; }
        public float ScaleX { get; set; } = 1;
        public float ScaleY { get; set; } = 1;
        public bool FlipHorizontal { get; set; }
        public bool Animate { get; set; }
        public AnimationChainList AnimationChains { get; } = new AnimationChainList();
        public AnimationChain CurrentChain { get; private set; }

        /// <summary>
        /// Only the chain is recorded: timeIntoAnimation is ignored, Texture stays as it was, and
        /// no frames advance even with Animate set, unlike FlatRedBall, which shows and plays the
        /// chain's frames.
        /// </summary>
        public void SetAnimationChain(AnimationChain animationChain, double timeIntoAnimation)
        {
            CurrentChain = animationChain;
        }
    }

    public class SpriteList : List<Sprite>
    {
        public SpriteList(int capacity) : base(capacity)
        {
        }
    }

    /// <summary>One world unit is one pixel of the destination rectangle, origin at the camera.</summary>
    public class Camera : PositionedObject
    {
        public Color BackgroundColor { get; set; }
        public Rectangle DestinationRectangle { get; set; }

        // This stand-in's camera always works in pixels.
        public void UsePixelCoordinates(bool moveCornerToOrigin)
        {
        }
    }

    public static class SpriteManager
    {
        internal static readonly List<PositionedObject> PositionedObjects = new List<PositionedObject>();
        internal static readonly List<Sprite> AutomaticSprites = new List<Sprite>();
        internal static readonly List<Sprite> ManualSprites = new List<Sprite>();
        internal static readonly List<EmittedParticle> Particles = new List<EmittedParticle>();

        public static Camera Camera { get; internal set; }

        public static Sprite AddSprite(Texture2D texture)
        {
            Sprite sprite = new Sprite();
            sprite.Texture = texture;
            AddSprite(sprite);
            return sprite;
        }

        public static void AddSprite(Sprite sprite)
        {
            AutomaticSprites.Add(sprite);
        }

        /// <summary>Shown, but not moved by the engine.</summary>
        public static void AddManualSprite(Sprite sprite)
        {
            ManualSprites.Add(sprite);
        }

        public static void RemoveSprite(Sprite sprite)
        {
            // A removed sprite stays in any SpriteList that holds it, such as the list given to
            // Emitter.Emit, unlike FlatRedBall, whose sprite lists are two-way and drop a sprite
            // that the manager removes.
            AutomaticSprites.Remove(sprite);
            ManualSprites.Remove(sprite);
        }

        public static void AddPositionedObject(PositionedObject positionedObject)
        {
            PositionedObjects.Add(positionedObject);
        }

        public static void RemovePositionedObject(PositionedObject positionedObject)
        {
            PositionedObjects.Remove(positionedObject);
        }

        internal static void RemoveSpentParticles()
        {
            foreach (EmittedParticle particle in Particles.ToArray())
            {
                if (particle.FadesOut ? particle.Sprite.Alpha <= 0 : TimeManager.CurrentTime >= particle.RemovalTime)
                {
                    RemoveSprite(particle.Sprite);
                    Particles.Remove(particle);
                }
            }
        }
    }

    internal class EmittedParticle
    {
        internal Sprite Sprite;
        internal bool FadesOut;
        internal double RemovalTime;
    }
}

namespace FlatRedBall.Graphics
{
    public enum ColorOperation
    {
        Texture,
        ModulateBlend
    }

    public enum HorizontalAlignment
    {
        Left,
        Center
    }

    public class Text : ColoredObject
    {
        public string DisplayText { get; set; }
        public float Spacing { get; set; }
        public HorizontalAlignment HorizontalAlignment { get; set; }

        // Nothing is drawn, so the text's size is left as it is.
        public void SetPixelPerfectScale(Camera camera)
        {
        }
    }

    public static class TextManager
    {
        internal static readonly List<Text> Texts = new List<Text>();

        public static void AddText(Text text)
        {
            Texts.Add(text);
        }

        /// <summary>A text drawn in the camera's layer; here it joins the other texts.</summary>
        public static void AddText(Text text, Camera camera)
        {
            Texts.Add(text);
        }

        public static void RemoveText(Text text)
        {
            Texts.Remove(text);
        }
    }
}

namespace FlatRedBall.Graphics.Animation
{
    public class AnimationFrame
    {
        public Texture2D Texture;
        public float FrameLength;
    }

    public class AnimationChain : List<AnimationFrame>
    {
        public float TotalLength
        {
            get
            {
                float total = 0;
                foreach (AnimationFrame frame in this) total += frame.FrameLength;
                return total;
            }
        }
    }

    public class AnimationChainList : List<AnimationChain>
    {
    }
}
