/*
 * A polygon collision shape that can be tested against any of the game's collision shape types. It
 * checks the other shape's concrete type and passes it to the matching base polygon overlap test.
 */
using FlatRedBall.Graphics.Model;
using FlatRedBall.Math.Geometry;

namespace HyperDodgeSpaceStuff.GameObjects.CollisionShapes
{
    public class CollisionShapePolygon : Polygon, ICollisionShape
    {
        public bool CollideAgainst(ICollisionShape objCollisionShape)
        {
            // Order matters only for readability: each wrapper type is cast to its FlatRedBall
            // shape and tested by that overload; any shape type not listed here counts as no
            // collision.
            if (objCollisionShape is CollisionShapeRectangle) return base.CollideAgainst((AxisAlignedRectangle)objCollisionShape);
            if (objCollisionShape is CollisionShapeCircle) return base.CollideAgainst((Circle)objCollisionShape);
            if (objCollisionShape is CollisionShapeLine) return base.CollideAgainst((Line)objCollisionShape);
            if (objCollisionShape is CollisionShapePolygon) return base.CollideAgainst((Polygon)objCollisionShape);

            return false;
        }
        
        /// <summary>
        /// Exposes the base polygon's forced dependency update, so callers can refresh the shape's
        /// position after moving its parent.
        /// </summary>
        public void UpdateDependencies()
        {
            this.ForceUpdateDependencies();
        }
    }
}
