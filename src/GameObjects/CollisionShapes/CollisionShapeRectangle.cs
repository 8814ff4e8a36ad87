/*
 * Wraps a FlatRedBall axis-aligned rectangle so it can be tested against any of the game's
 * collision shape wrappers through ICollisionShape, choosing the matching base-class overload from
 * the other shape's runtime type.
 */
using FlatRedBall.Math.Geometry;
using FlatRedBall;
using Microsoft.Xna.Framework;

namespace HyperDodgeSpaceStuff.GameObjects.CollisionShapes
{
    public class CollisionShapeRectangle : AxisAlignedRectangle, ICollisionShape
    {
        public bool CollideAgainst(ICollisionShape objCollisionShape)
        {
            // Each branch casts to the concrete wrapper so the right AxisAlignedRectangle overload
            // is picked; any other type, and null, returns false.
            if (objCollisionShape is CollisionShapeRectangle)
                return base.CollideAgainst(((CollisionShapeRectangle)objCollisionShape));
            else if (objCollisionShape is CollisionShapeCircle)
                return base.CollideAgainst(((CollisionShapeCircle)objCollisionShape));
            else if (objCollisionShape is CollisionShapeLine)
                return base.CollideAgainst(((CollisionShapeLine)objCollisionShape));
            else if (objCollisionShape is CollisionShapePolygon)
                return base.CollideAgainst(((CollisionShapePolygon)objCollisionShape));
            else
                return false;
        }

        public void UpdateDependencies()
        {
            // Makes the engine refresh this shape's dependent state at once instead of waiting for
            // its next update.
            ForceUpdateDependencies();
        }


    }
}
