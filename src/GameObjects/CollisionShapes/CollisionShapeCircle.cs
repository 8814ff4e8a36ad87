/*
 * A FlatRedBall Circle that also satisfies ICollisionShape, so shapes of mixed kinds can be tested
 * against each other through one interface.
 */
using FlatRedBall.Math;
using FlatRedBall.Math.Geometry;
using FlatRedBall;

namespace HyperDodgeSpaceStuff.GameObjects.CollisionShapes
{
    public class CollisionShapeCircle : Circle, ICollisionShape
    {
        /// <summary>
        /// Dispatches on the other shape's concrete class and casts it to its FlatRedBall base type
        /// so the matching Circle overload runs; any unrecognised shape class counts as no
        /// collision.
        /// </summary>
        public bool CollideAgainst(ICollisionShape objCollisionShape)
        {
            if (objCollisionShape is CollisionShapeRectangle)
                return base.CollideAgainst(objCollisionShape as AxisAlignedRectangle);
            else if (objCollisionShape is CollisionShapeCircle)
                return base.CollideAgainst(objCollisionShape as Circle);
            else if (objCollisionShape is CollisionShapeLine)
                return base.CollideAgainst(objCollisionShape as Line);
            else if (objCollisionShape is CollisionShapePolygon)
                return base.CollideAgainst(objCollisionShape as Polygon);
            else
                return false;
        }

        /// <summary>
        /// Refreshes the circle's attachment-derived position right away, so a test made before the
        /// engine's own update uses where the parent is now.
        /// </summary>
        public void UpdateDependencies()
        {
            this.ForceUpdateDependencies();
        }
    }
}
