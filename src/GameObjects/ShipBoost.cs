/*
 * Draws a thruster particle trail on one side of the player ship, scaled by how the mouse sits
 * relative to the ship. Each frame Update recomputes a strength value, rescales a cloned emitter's
 * settings from the values captured at construction, emits, and then attaches the new particles to
 * the ship so they move with it.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using FlatRedBall;
using FlatRedBall.Input;
using FlatRedBall.Graphics.Animation;
using FlatRedBall.Graphics.Particle;
using FlatRedBall.Math.Geometry;
using FlatRedBall.Instructions;
using FlatRedBall.AI.Pathfinding;

using HyperDodgeSpaceStuff.NonGameObjects;

namespace HyperDodgeSpaceStuff.GameObjects
{
	public class ShipBoost
	{
		PlayerShip objShip;
		Emitter objEmitter;
		/// <summary>
		/// Holds only the particles emitted in the current frame; it is cleared after they are
		/// attached.
		/// </summary>
		SpriteList objParticlesList;
		
		float fStrenght;
		/// <summary>
		/// The emitter's starting settings are kept so each frame scales from them; scaling the
		/// live settings in place would compound every frame.
		/// </summary>
		float fInitialParticleAlphaRate;
		float fInitialParticleScaleX;
		float fInitialParticleScaleY;
		
		int iSideOfShip;
		
		public ShipBoost(PlayerShip objShipAttachedTo, int iSide)
		{
			objShip = objShipAttachedTo;
			iSideOfShip = iSide;
			
			// Cloned so that changing emission settings for one boost does not alter the shared
			// template or the other side's boost.
			objEmitter = ContentCentre.objEmitterList.FindByName("emiBoost").Clone();
			objEmitter.Z = 0.011f;
			// The side value sets the mirror: the emitter sits 13 units times iSide horizontally
			// and 28 below the ship.
			objEmitter.RelativeX = 13 * iSideOfShip;
			objEmitter.RelativeY = -28;
			
			fInitialParticleAlphaRate = objEmitter.EmissionSettings.AlphaRate;
			fInitialParticleScaleX = objEmitter.EmissionSettings.ScaleX;
			fInitialParticleScaleY = objEmitter.EmissionSettings.ScaleY;
			
			objParticlesList = new SpriteList(20);
			
			fStrenght = 1;
		}
		
		public void Destroy()
		{
			
		}
		
		public void Update()
		{
			if (objShip._CurrentState != PlayerShip.enuShipState.Dead)
			{
				// Mouse 40 units above the ship gives 40*0.025=1; ship 20 right of the mouse with
				// side 1 adds 20*0.01=0.2, so 1.2, then clamped to -2..2.
				fStrenght = (objShip._ShipMouseY - objShip.Y) * 0.025f;
				fStrenght += (objShip.X - objShip._ShipMouseX) * iSideOfShip * 0.01f;
				
				fStrenght = MathHelper.Clamp(fStrenght, -2, 2);
				
				objEmitter.X = objShip.X + objEmitter.RelativeX;
				objEmitter.Y = objShip.Y + objEmitter.RelativeY;
				objEmitter.Z = 0.015f;
				
				// The alpha rate factor is 1.2 minus a tenth of strength, so it ranges from 1.0 at
				// strength 2 to 1.4 at strength -2.
				objEmitter.EmissionSettings.AlphaRate = fInitialParticleAlphaRate * (1.2f + fStrenght * -1 * 0.1f);
				// Scale grows with strength: at 1.2 the particles are 2.2 times their base size.
				objEmitter.EmissionSettings.ScaleX = fInitialParticleScaleX * (1 + fStrenght);
				objEmitter.EmissionSettings.ScaleY = fInitialParticleScaleY * (1 + fStrenght);

				objEmitter.TimedEmit(objParticlesList);
				foreach (Sprite objParticle in objParticlesList)
				{
					// World position, velocity and acceleration are turned into relative values
					// first, because the attach below keeps relative values, so the particle keeps
					// its spot and motion while following the ship.
					objParticle.RelativeX = objParticle.X - objShip.X;
					objParticle.RelativeY = objParticle.Y - objShip.Y;

					objParticle.RelativeXVelocity = objParticle.XVelocity;
					objParticle.RelativeYVelocity = objParticle.YVelocity;
					objParticle.RelativeXAcceleration = objParticle.XAcceleration;
					objParticle.RelativeYAcceleration = objParticle.YAcceleration;
					
					objParticle.AttachTo(objShip, false);
				}

				objParticlesList.Clear();
			}
		}
	}
}
