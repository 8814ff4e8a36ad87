// Stand-in for FlatRedBall's shapes: circles, axis-aligned rectangles (half-extents ScaleX and
// ScaleY) and line segments really collide at their current world positions. A Polygon has no
// points the game can set, so it touches nothing.
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace FlatRedBall.Math.Geometry
{
    public class AxisAlignedRectangle : PositionedObject
    {
        public float ScaleX { get; set; }
        public float ScaleY { get; set; }
        public bool Visible { get; set; }

        public bool CollideAgainst(AxisAlignedRectangle rectangle)
        {
            return System.Math.Abs(X - rectangle.X) <= ScaleX + rectangle.ScaleX && System.Math.Abs(Y - rectangle.Y) <= ScaleY + rectangle.ScaleY;
        }

        public bool CollideAgainst(Circle circle)
        {
            return circle.CollideAgainst(this);
        }

        public bool CollideAgainst(Line line)
        {
            return line.CollideAgainst(this);
        }

        public bool CollideAgainst(Polygon polygon)
        {
            return false;
        }
    }

    public class Circle : PositionedObject
    {
        public float Radius { get; set; }
        public bool Visible { get; set; }

        public bool CollideAgainst(AxisAlignedRectangle rectangle)
        {
            float nearestX = MathHelper.Clamp(X, rectangle.X - rectangle.ScaleX, rectangle.X + rectangle.ScaleX);
            float nearestY = MathHelper.Clamp(Y, rectangle.Y - rectangle.ScaleY, rectangle.Y + rectangle.ScaleY);
            return Distance(X, Y, nearestX, nearestY) <= Radius;
        }

        public bool CollideAgainst(Circle circle)
        {
            return Distance(X, Y, circle.X, circle.Y) <= Radius + circle.Radius;
        }

        public bool CollideAgainst(Line line)
        {
            return line.DistanceTo(Position) <= Radius;
        }

        public bool CollideAgainst(Polygon polygon)
        {
            return false;
        }

        internal static float Distance(float x1, float y1, float x2, float y2)
        {
            return (float)System.Math.Sqrt((x2 - x1) * (x2 - x1) + (y2 - y1) * (y2 - y1));
        }
    }

    /// <summary>A segment from Position to Position + RelativePoint2.</summary>
    public class Line : PositionedObject
    {
        Vector3 relativePoint2;

        Vector3 Start { get { return Position; } }
        Vector3 End { get { return Position + relativePoint2; } }

        public void SetFromAbsoluteEndpoints(Vector3 absolutePoint1, Vector3 absolutePoint2)
        {
            Position = absolutePoint1;
            relativePoint2 = absolutePoint2 - absolutePoint1;
        }

        public bool CollideAgainst(AxisAlignedRectangle rectangle)
        {
            // Clips the segment to the rectangle's x band, then its y band; a part left means a touch.
            double from = 0, to = 1;
            return Clip(Start.X, End.X, rectangle.X - rectangle.ScaleX, rectangle.X + rectangle.ScaleX, ref from, ref to)
                && Clip(Start.Y, End.Y, rectangle.Y - rectangle.ScaleY, rectangle.Y + rectangle.ScaleY, ref from, ref to);
        }

        public bool CollideAgainst(Circle circle)
        {
            return circle.CollideAgainst(this);
        }

        public bool CollideAgainst(Line line)
        {
            float a = Side(line.Start, line.End, Start), b = Side(line.Start, line.End, End);
            float c = Side(Start, End, line.Start), d = Side(Start, End, line.End);
            if (a * b < 0 && c * d < 0) return true;
            // Touching, or lying along each other.
            const float touch = 0.001f;
            return line.DistanceTo(Start) <= touch || line.DistanceTo(End) <= touch || DistanceTo(line.Start) <= touch || DistanceTo(line.End) <= touch;
        }

        public bool CollideAgainst(Polygon polygon)
        {
            return false;
        }

        internal float DistanceTo(Vector3 point)
        {
            Vector3 along = End - Start;
            float lengthSquared = along.X * along.X + along.Y * along.Y;
            float t = lengthSquared == 0 ? 0 : MathHelper.Clamp(((point.X - Start.X) * along.X + (point.Y - Start.Y) * along.Y) / lengthSquared, 0, 1);
            return Circle.Distance(point.X, point.Y, Start.X + along.X * t, Start.Y + along.Y * t);
        }

        static float Side(Vector3 from, Vector3 to, Vector3 point)
        {
            return (to.X - from.X) * (point.Y - from.Y) - (to.Y - from.Y) * (point.X - from.X);
        }

        static bool Clip(float start, float end, float min, float max, ref double from, ref double to)
        {
            float length = end - start;
            if (length == 0) return start >= min && start <= max;
            double enter = (min - start) / length, leave = (max - start) / length;
            from = System.Math.Max(from, System.Math.Min(enter, leave));
            to = System.Math.Min(to, System.Math.Max(enter, leave));
            return from <= to;
        }
    }

    /// <summary>
    /// Every test returns false, unlike FlatRedBall, where a polygon built from points collides
    /// with rectangles, circles, lines and other polygons.
    /// </summary>
    public class Polygon : PositionedObject
    {
        public bool CollideAgainst(AxisAlignedRectangle rectangle)
        {
            return false;
        }

        public bool CollideAgainst(Circle circle)
        {
            return false;
        }

        public bool CollideAgainst(Line line)
        {
            return false;
        }

        public bool CollideAgainst(Polygon polygon)
        {
            return false;
        }
    }

    public static class ShapeManager
    {
        internal static readonly List<PositionedObject> Shapes = new List<PositionedObject>();

        public static AxisAlignedRectangle AddAxisAlignedRectangle()
        {
            AxisAlignedRectangle rectangle = new AxisAlignedRectangle();
            Shapes.Add(rectangle);
            return rectangle;
        }

        public static void AddCircle(Circle circle)
        {
            Shapes.Add(circle);
        }

        public static void Remove(PositionedObject shape)
        {
            Shapes.Remove(shape);
        }
    }
}
