/*
 * A falling rock that a RockPool reuses instead of creating new ones. The constructor builds it
 * parked off-screen and inactive. Activate launches it from the top with a downward speed and
 * optional sideways drift. DeActivate parks it again and hands it back to the pool; it runs when
 * Update sees the rock below the bottom limit, or when a PlayerLaser hits it, which also sprays
 * explosion particles. FireSparks grants one spark at a time, re-armed by a timer only while the
 * rock is still active.
 */
using System;
using Microsoft.Xna.Framework;
using FlatRedBall;
using FlatRedBall.Graphics;
using FlatRedBall.Graphics.Particle;
using FlatRedBall.Math.Geometry;
using HyperDodgeSpaceStuff.GameObjects.Basics;
using HyperDodgeSpaceStuff.GameObjects.CollisionShapes;
using HyperDodgeSpaceStuff.NonGameObjects;

namespace HyperDodgeSpaceStuff.GameObjects
{
    public class Rock : Entity, ICollidable, IUpdateable
    {
        private RockPool objRockPool;
        private CollisionShapeCircle objCollider;
        private Emitter objExplosionEmitter;
        /// <summary>
        /// Scratch list that receives one explosion's particles so only those particles get their
        /// velocities adjusted.
        /// </summary>
        private SpriteList objParticlesList;
        /// <summary>
        /// Cooldown flag read and cleared by FireSparks.
        /// </summary>
        private bool bCanFireSparks;

        public Rock(RockPool objRockPool)
        {
            this.objRockPool = objRockPool;

            this.MakeEntityManaged();

            base.Y = 1000F;

            base.Z = -0.05F;

            objSprite = new ExtendedSprite(this, ContentCentre.texRock);

            // The collider is attached to the entity, so it moves with the rock without being
            // positioned by hand.
            objCollider = new CollisionShapeCircle();
            objCollider.Radius = 22;
            objCollider.AttachTo(this, false);
            ShapeManager.AddCircle(objCollider);

            bIsActive = false;
            objSprite.Visible = false;
            objCollider.Visible = false;

            // Each rock clones the shared emitter, so moving it to this rock's position does not
            // disturb other rocks.
            objExplosionEmitter = ContentCentre.objEmitterList.FindByName("emiRockExplosion").Clone();
            objExplosionEmitter.Z = 0.02F;
            objParticlesList = new SpriteList(10);
        }

        public void Activate(float fX, float fVerticalSpeed, bool bAimForPlayer, float fHorizontalMoveFactor)
        {
            base.X = fX;
            base.Y = 245F;

            // Abs then negate forces a downward velocity whatever the sign passed in.
            base.YVelocity = Math.Abs(fVerticalSpeed) * -1;

            if (bAimForPlayer)
            {
                // this method "aims for where the ship will be when the rock gets across"
                float fTime = (base.Y - Info.objScrGame._PlayerShip.Y) / base.YVelocity;
                // fTime comes out negative because YVelocity is negative, so the division turns
                // the offset into motion toward the ship; e.g. rock (0,245), ship (100,-200),
                // YVelocity -100 gives fTime -4.45 and XVelocity about 22.5.
                base.XVelocity = (base.X - Info.objScrGame._PlayerShip.X) / fTime;
            }
            else if (fHorizontalMoveFactor > 0)
            {
                // this method "puts a max horizontal velocity based on the rock's fVerticalSpeed"
                if (FlatRedBallServices.Random.Next(2) == 1) // went left
                {
                    // this calculates what speed to make the rock travel in x so that it will reach the end of the
                    //  screen roughly when it reaches the bottom, that gives the appearence of a rock being "thrown
                    //  across the screen" rather than just "falling down"

                    //this velocity rock goes across screen = 450units/(bottom of screen/velocity of rock towards bot)
                    float fHVelocity = Math.Abs(base.X + 225F)
                        / (450F / Math.Abs(base.YVelocity));
                    // Adds to XVelocity, which DeActivate resets to zero; e.g. X=100,
                    // YVelocity=-90: |100+225|=325, 450/90=5, so the rock drifts 65 times the
                    // factor leftwards.
                    base.XVelocity -= fHVelocity * fHorizontalMoveFactor;
                }
                else // went right
                {
                    float fHVelocity = Math.Abs(base.X - 225F)
                        / (450F / Math.Abs(base.YVelocity));
                    base.XVelocity += fHVelocity * fHorizontalMoveFactor;
                }
            }

            // Random starting spin between 0 and 2π radians.
            base.RotationZ = (float)(FlatRedBallServices.Random.NextDouble() * 2 * Math.PI);

            objSprite.Visible = true;
            objCollider.Visible = false;
            bCanFireSparks = true;

            bIsActive = true;
        }
      
        private void DeActivate()
        {
            //should remove the rock from the screen area
            base.X = 0;
            base.Y = 1000F;

            bIsActive = false;
            objSprite.Visible = false;
            objCollider.Visible = false;
            // Zeroing velocity keeps the parked rock still and gives the next Activate a clean
            // XVelocity to add to.
            Velocity = Vector3.Zero;
            // The state is reset before the rock is reported, so the pool gets it already
            // inactive.
            objRockPool.ReportAvailableRock(this);
            bCanFireSparks = false;
        }

        public override void Destroy()
        {
            objSprite.Destroy();
            ShapeManager.Remove(objCollider);           
            base.Destroy();
        }

        public ICollisionShape GetCollisionShape()
        {
            return objCollider;
        }

        public void Collision(Entity objOtherEntity)
        {
            if (objOtherEntity is PlayerLaser)
            {
                objExplosionEmitter.X = this.X;
                objExplosionEmitter.Y = this.Y;
                // Emission fills objParticlesList with the new particles, which the loop below
                // adjusts.
                objExplosionEmitter.Emit(objParticlesList);
                foreach (Sprite objSp in objParticlesList)
                {
                    objSp.Velocity *= objSp.ScaleX * 0.1F;
                    // Blends each particle's scaled velocity with the rock's motion; e.g. particle
                    // (10,0), ScaleX 2, rock (0,-100) gives (2,0) then (0.4,-180).
                    objSp.Velocity = (objSp.Velocity + this.Velocity * 9) * 0.2F;                    
                }
                // Clearing stops the next explosion from re-adjusting these particles.
                objParticlesList.Clear();

                DeActivate();
            }
        }

        public void Update()
        {
            // The bottom limit returns the rock to the pool even if nothing hit it.
            if (base.Y < -295F)
                DeActivate();
        }

        public bool FireSparks()
        {
            // The caller learns whether this call was allowed before the flag is cleared.
            bool bResult = this.bCanFireSparks;

            if (this.bCanFireSparks)
            {
                this.bCanFireSparks = false;
                Info.objTimerController.SubscribeTimer(SparkTimerFinished, 1F, false);
            }

            return bResult;
        }

        private void SparkTimerFinished()
        {
            // A rock deactivated during the cooldown stays disarmed until Activate sets the flag
            // again.
            if (this.bIsActive)
                this.bCanFireSparks = true;
        }
    }
}
