/*
 * Fires a one-shot laser straight up from a point. The constructor ray-tests two slightly
 * diverging lines from the firing point up to y 235 and picks the rock nearest in Y. It tells that
 * rock it was hit and plays a sound. It then builds two fading sprites that reach that rock, or
 * the top if nothing was hit. Update flags the entity for removal once the outer sprite has faded
 * out, and Destroy releases both sprites before the base entity.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using FlatRedBall;
using FlatRedBall.Input;
using FlatRedBall.Math.Geometry;

using HyperDodgeSpaceStuff.GameObjects.Basics;
using HyperDodgeSpaceStuff.GameObjects.CollisionShapes;
using HyperDodgeSpaceStuff.NonGameObjects;
using Microsoft.Xna.Framework.Audio;

namespace HyperDodgeSpaceStuff.GameObjects
{
    public class PlayerLaser : Entity,IUpdateable
    {
        private ExtendedSprite objLaserCore;
        /// <summary>
        /// Alpha lost per second by both sprites, so a fully opaque beam fades out in a quarter
        /// second.
        /// </summary>
        private readonly float fLaserAlphaRate=4.0f;

        public PlayerLaser(float fX, float fY)
        {
            // The beam length starts as the distance up to y 225, e.g. 425 when fired from y -200,
            // and is then replaced by the distance to the chosen rock.
            float fLaserStrengh = 225.0f - fY;
            float fCurrentLaserDistanceY;

            // Stays null when neither arm hits a rock, which selects the miss sound below.
            Entity objLaserTargetRock = null;

            // find a true hit
            CollisionShapeLine objCollisionShapeLine = new CollisionShapeLine();
            List<Entity> objListOfCollisions;
            //Hit test :: left arm
            objCollisionShapeLine.SetFromAbsoluteEndpoints(new Vector3(fX, fY, 0.0f), new Vector3(fX - 5.0f, 235.0f, 0.0f));
            // A null result counts as no hits.
            objListOfCollisions = Info.objScrGame.CollisionWith(objCollisionShapeLine);
            if (objListOfCollisions != null)
            {
                foreach(Entity objItem in objListOfCollisions)
                {
                    if (objItem is Rock)
                    {
                        // Distance is measured on Y only, so the rock nearest along the beam wins
                        // whatever its horizontal offset.
                        fCurrentLaserDistanceY = Math.Abs(objItem.Y - fY);
                        // The first rock found is taken even if it lies beyond the default length;
                        // later rocks replace it only when strictly nearer, so on a tie the
                        // earlier one stays.
                        if (objLaserTargetRock == null || fLaserStrengh > fCurrentLaserDistanceY)
                        {
                            objLaserTargetRock = objItem;
                            fLaserStrengh = fCurrentLaserDistanceY;
                        }
                    }
                }
            }

            //Hit test :: Right arm
            objCollisionShapeLine.SetFromAbsoluteEndpoints(new Vector3(fX, fY, 0.0f), new Vector3(fX + 5.0f, 235.0f, 0.0f));
            objListOfCollisions = Info.objScrGame.CollisionWith(objCollisionShapeLine);
            if (objListOfCollisions != null)
            {
                foreach (Entity objItem in objListOfCollisions)
                {
                    if (objItem is Rock)
                    {
                        fCurrentLaserDistanceY = Math.Abs(objItem.Y - fY);
                        if (objLaserTargetRock == null || fLaserStrengh > fCurrentLaserDistanceY)
                        {
                            objLaserTargetRock = objItem;
                            fLaserStrengh = fCurrentLaserDistanceY;
                        }
                    }
                }
            }

            // Hit the nearest rock
            if (objLaserTargetRock != null)
            {
                if (Info.bSoundFX == true)
                    ContentCentre.sndLaserHitRock.Play(Info.fSoundVolume);

                ((ICollidable)objLaserTargetRock).Collision(this);
            }
            else
            {
                if (Info.bSoundFX == true)
                    ContentCentre.sndLaser.Play(Info.fSoundVolume);
            }

            // Initialize
            X = fX;
            // Centres the entity halfway along the beam, so a ScaleY of half the length spans from
            // muzzle to target. Example: fired at y -200 with a rock at y 0, the length is 200 and
            // the centre is at y -100.
            Y = fY+fLaserStrengh/2;
            Z = 0.01f;

            objSprite = new ExtendedSprite(this, ContentCentre.texPlayerLaser);
            objSprite.Red = 1.0f;
            objSprite.ColorOperation = FlatRedBall.Graphics.ColorOperation.ModulateBlend;
            objSprite.AlphaRate = -fLaserAlphaRate;
            objSprite.ScaleY = (fLaserStrengh / 2);

            objLaserCore = new ExtendedSprite(this, ContentCentre.texPlayerLaserCore);
            objLaserCore.Red = 1.0f;
            objLaserCore.Green = 1.0f;
            objLaserCore.Blue = 1.0f;
            objLaserCore.ColorOperation = FlatRedBall.Graphics.ColorOperation.ModulateBlend;
            objLaserCore.AlphaRate = -fLaserAlphaRate;
            // Halves the width the ExtendedSprite constructor set, giving a thinner core of the
            // same length as the outer beam.
            objLaserCore.ScaleX *= 0.5f;
            objLaserCore.ScaleY = (fLaserStrengh / 2);
       }

        public override void Destroy()
        {
            // Both sprites were created by this entity, so they are destroyed here before the base
            // Destroy runs.
            objSprite.Destroy();
            objLaserCore.Destroy();

            base.Destroy();
        }

        public void Update()
        {
            //self destroy
            if (objSprite.Alpha <= 0.0f)
            {
                bDestroyMe = true;
                bIsActive = false;
            }
        }
    }
}
