/*
 * Shape contract: overlap test against another shape, plus a position refresh before testing.
 */
using Microsoft.Xna.Framework;
using FlatRedBall.Math;
using SilverSpriteCore;

namespace HyperDodgeSpaceStuff.GameObjects.CollisionShapes
{
    public interface ICollisionShape
    {
        bool CollideAgainst(ICollisionShape objCollisionShape);
        void UpdateDependencies();
    }    
}
