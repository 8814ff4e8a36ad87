/*
 * Contracts for game entities: collidables expose a collision shape and react to the entity they
 * hit, and updateables receive an Update call.
 */
using Microsoft.Xna.Framework;
using SilverSpriteCore;
using FlatRedBall;
using FlatRedBall.Math.Geometry;
using HyperDodgeSpaceStuff.GameObjects.CollisionShapes;

namespace HyperDodgeSpaceStuff.GameObjects.Basics
{
    public interface ICollidable
    {
        ICollisionShape GetCollisionShape();
        void Collision(Entity objOtherEntity);        
    }

    public interface IUpdateable
    {
        void Update();
    }
}
