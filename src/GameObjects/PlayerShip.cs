using FlatRedBall;
using FlatRedBall.Graphics.Particle;
using FlatRedBall.Input;
using Microsoft.Xna.Framework;
using HyperDodgeSpaceStuff.NonGameObjects;
using Microsoft.Xna.Framework.Audio;
using System.Collections.Generic;
using FlatRedBall.Math.Geometry;
using HyperDodgeSpaceStuff.GameObjects.Basics;
using HyperDodgeSpaceStuff.GameObjects.CollisionShapes;

namespace HyperDodgeSpaceStuff.GameObjects
{
	/// <summary>
	/// Ship follows the mouse through a spring toward a target point rather than snapping to it;
	/// the target is replaced by scripted points while hyper-timing.
	/// </summary>
	public class PlayerShip : Entity, ICollidable, HyperDodgeSpaceStuff.GameObjects.Basics.IUpdateable
	{
		public enum enuShipState
		{
			HyperTiming,
			Running,
			Dead
		}

		// Constants
			readonly float fStiffness = 2000f;
			readonly float fMass = 15f;
			// http://en.wikipedia.org/wiki/Damping_ratio
			readonly float fDamping = 220f; //< Bounce less with this physics, must have a lower slide than 5000, but more than 100 to keep a stiff like movement, with minimal bounce.
		
		#region Fields

			Sprite objFireMask;
			CollisionShapeCircle objCollider;
			CollisionShapeCircle objOutsideCollider;
			ShipBoost objLeftBoost;
			ShipBoost objRightBoost;
			SpriteList objSparkParticlesList;

			enuShipState currentState;

			float fShipMouseX;
			float fShipMouseY;
			float fLaserLoaded;
			int iHyperTimeWarpState;
			double dLastHyperTimeWarpState;

		#endregion

		#region Properties

			public enuShipState _CurrentState
			{
				get { return currentState; }
			}
			public float _ShipMouseX
			{
				get { return fShipMouseX; }
			}
			public float _ShipMouseY
			{
				get { return fShipMouseY; }
			}
			public float _LaserLoaded
			{
				get { return fLaserLoaded; }
			}

		#endregion
		
		
		#region Methods
		
		public PlayerShip(bool bDoHyperTimeWarp)
		{
			MakeEntityManaged();
			
			UpdateMousePos();
			
			X = fShipMouseX;
			Y = fShipMouseY;
			
			objSprite = new ExtendedSprite(this, ContentCentre.texPlayerShip);
			
			// Get a new fire mask:
			objFireMask = SpriteManager.AddSprite(ContentCentre.texPlayerShipFireMask);
			// Slightly in front of the ship sprite so the flash draws over it.
			objFireMask.RelativeZ = 0.011f;
			// Scale is half-size in FlatRedBall, so half the texture size gives one world unit per
			// texel.
			objFireMask.ScaleX = objFireMask.Texture.Width * 0.5f;
			objFireMask.ScaleY = objFireMask.Texture.Height * 0.5f;
			objFireMask.Alpha = 0;
			objFireMask.AttachTo(this, false);

			// Setup collider:
			objCollider = new CollisionShapeCircle();
			// Inner circle is the fatal hit area; the larger outer circle at 39 only produces
			// grinding sparks, so a rock can scrape the ship without killing it.
			objCollider.Radius = 27;
			objCollider.AttachTo(this, false);
			ShapeManager.AddCircle(objCollider);
			objCollider.Visible = false;
			
			// Setup Outer Collider:
			objOutsideCollider = new CollisionShapeCircle();
			objOutsideCollider.Radius = 39;
			objOutsideCollider.AttachTo(this, false);
			ShapeManager.AddCircle(objOutsideCollider);
			objOutsideCollider.Visible = false;

			// Init SparkParticlesList
			objSparkParticlesList = new SpriteList(10); // Max of 10 at a time.

			// Init Ship Boost/Trail Effect
			objLeftBoost = new ShipBoost(this, -1);
			objRightBoost = new ShipBoost(this, 1);

			// Init Variables:
			fLaserLoaded = 0;
			iHyperTimeWarpState = 0;
			// Start of the first hyper-time wait; stage 0 compares against this.
			dLastHyperTimeWarpState = TimeManager.CurrentTime;

			if (bDoHyperTimeWarp)
			{
				currentState = enuShipState.HyperTiming;
			}
			else
			{
				currentState = enuShipState.Running;
			}
		}

		public override void Destroy()
		{
			// Clean Up:
			objSprite.Destroy();
			SpriteManager.RemoveSprite(objFireMask);
			ShapeManager.Remove(objCollider);
			ShapeManager.Remove(objOutsideCollider);
			objLeftBoost.Destroy();
			objRightBoost.Destroy();
			base.Destroy();
		}

		/// <summary>
		/// Order matters: the mouse target is read first, then hyper-time overrides it, then the
		/// spring acts on whichever target remains.
		/// </summary>
		public void Update()
		{
			// Position according to mouse:
				UpdateMousePos();
			
			// Check which state when in hypertiming:
				if (currentState == enuShipState.HyperTiming)
				{
					// The stages below run in order 0 to 6, each setting a target point the spring
					// chases; timed stages reset dLastHyperTimeWarpState before the next wait.
					fShipMouseX = 0;
					if (iHyperTimeWarpState == 0) // Wait bit.
					{
						fShipMouseY = Y;
						// Wait a bit before showing HyperTimeWarp Logo:
						if (TimeManager.CurrentTime > dLastHyperTimeWarpState + 0.1)
						{
							iHyperTimeWarpState = 1;
						}
					}
					else if (iHyperTimeWarpState == 1) // Zoom off screen
					{
						// Moves one fifth of the gap toward -150 each frame, e.g. from Y = 0 the
						// target is -30, so the ship eases downward until it passes -140.
						fShipMouseY = Y + (-150 - Y) / 5;
						if (Y < -140)
						{
							iHyperTimeWarpState = 2;
						}
					}
					else if (iHyperTimeWarpState == 2) // Flash Around
					{
						// Target leads the ship by 10 plus one eighth of its vertical speed, so it
						// keeps accelerating upward.
						fShipMouseY = Y + 10 + (YVelocity / 8);
						if (Y > -50)
						{
							Info.objScrGame._HTCheckpointEffect.DoWarpEffect();
							iHyperTimeWarpState = 3;
						}
					}
					else if (iHyperTimeWarpState == 3) // Zoom off top of screen
					{
						fShipMouseY = Y + 10 + (YVelocity / 8);
						if (Y > 335)
						{
							dLastHyperTimeWarpState = TimeManager.CurrentTime;
							iHyperTimeWarpState = 4;
						}
					}
					else if (iHyperTimeWarpState == 4) // Wait so can't press up button
					{
						fShipMouseY = Y;
						if (TimeManager.CurrentTime > dLastHyperTimeWarpState + 1)
						{
							// Teleports the ship below the view so it re-enters from the bottom.
							Y = -315;
							iHyperTimeWarpState = 5;
						}
					}
					else if (iHyperTimeWarpState == 5) // Update position until almost at end
					{
						// Target is two thirds of Y, e.g. Y = -300 gives -200, so the ship glides
						// toward 0 and the stage ends once it passes -10.
						fShipMouseY = Y / 1.5f;
						if (Y > -10)
						{
							dLastHyperTimeWarpState = TimeManager.CurrentTime;
							Info.objScrGame.PlayerShip_HTWarpFinished();
							iHyperTimeWarpState = 6;
						}
					}
					else if (iHyperTimeWarpState == 6) // Wait extra long
					{
						fShipMouseY = Y;
						if (TimeManager.CurrentTime > dLastHyperTimeWarpState + 0.3)
						{
							currentState = enuShipState.Running;
							iHyperTimeWarpState = 0;
						}
					}
				}
			
			// Don't let ship go if dead:
			if (currentState != enuShipState.Dead)
			{
				// Position according to parameters: (Like XNA Book Space Invaders Example)
				Vector3 distance = new Vector3(fShipMouseX,fShipMouseY,0) - new Vector3(X,Y,0);
				// Spring force toward the target minus damping proportional to velocity, divided
				// by mass, then integrated over the frame time.
				Vector3 force = fStiffness * distance - fDamping * Velocity;
				Vector3 acceleration = force / fMass;
				Velocity += new Vector3(acceleration.X, acceleration.Y, 0) * TimeManager.SecondDifference;
			}
			
			// Can't hit rocks in these states:
			if (currentState == enuShipState.Running)
			{
				
				
				// Grind against Rocks:
				List<Entity> objRocks = Info.objScrGame.CollisionWith(objOutsideCollider);
				if (objRocks.Count > 0)
				{
					foreach(Entity objEntity in objRocks)
					{
						if (objEntity is Rock)
						{
							if (((Rock)objEntity).FireSparks())
							{
								// Add sparks:
								Emitter objEmitter = ContentCentre.objEmitterList.FindByName("emiSparks").Clone();
								
								float fDiffX = objEntity.X - X;
								float fDiffY = objEntity.Y - Y;
								
								// Scales the centre-to-rock vector to length 32 (outer radius
								// minus 7), so sparks appear just inside the outer circle on the
								// rock's side; a rock exactly at the centre would divide by zero.
								float fScale = (objOutsideCollider.Radius - 7) / (float)System.Math.Sqrt(System.Math.Pow(fDiffX, 2) + System.Math.Pow(fDiffY, 2));
								
								objEmitter.X = X + (fDiffX * fScale);
								objEmitter.Y = Y + (fDiffY * fScale);
								objEmitter.RotationZ = MathHelper.PiOver2 * 3;
								
								objEmitter.Emit(objSparkParticlesList);
								
								// Attach to player:
								foreach (Sprite objParticle in objSparkParticlesList)
								{
									// Converts world positions and velocities to values relative
									// to the ship before attaching, so the sparks move with it.
									objParticle.RelativeX = objParticle.X - X;
									objParticle.RelativeY = objParticle.Y - Y;

									objParticle.RelativeRotationZ = objParticle.RotationZ;
									objParticle.RelativeXVelocity = objParticle.XVelocity;
									objParticle.RelativeYVelocity = objParticle.YVelocity;
									
									objParticle.AttachTo(this, false);
								}
								// Cleared so the next emit only holds new particles; the attached
								// sprites stay alive.
								objSparkParticlesList.Clear();
								
								if (Info.bSoundFX)
								{
									// Play Scratch Sound:
									ContentCentre.sndRockScratch.Play(Info.fSoundVolume);
								}
							}
						}
					}
				}
				
				
				// Fire Laser:
				if (fLaserLoaded < 1)
				{
					// Refills from 0 to 1 in one second of frame time; clamping to exactly 1 is
					// what the equality test below relies on.
					fLaserLoaded = System.Math.Min(fLaserLoaded + Info.fLaserRechargeRate * TimeManager.SecondDifference, 1);
				}
				if (InputManager.Mouse.ButtonPushed(Mouse.MouseButtons.LeftButton)
					&& fLaserLoaded == 1)
				{
					PlayerLaser objLaser = new PlayerLaser(X, Y + objSprite.ScaleY);
					
					objFireMask.Alpha = 1;
					objFireMask.AlphaRate = -2;
					
					fLaserLoaded = 0;
					
					// Recoil kick downward; the spring pulls the ship back.
					Velocity.Y -= 100;
				}
			}
			
			// Move the Left and Right Boosts:
			objLeftBoost.Update();
			objRightBoost.Update();

			// Remove FireMask when fully faded:
			if (objFireMask.AlphaRate < 0 && objFireMask.Alpha <= 0)
			{
				objFireMask.Alpha = objFireMask.AlphaRate = 0;
			}
		}
		
		private void UpdateMousePos()
		{
			// Mouse Positioning (same as MyMouse class, its just really simple)
			fShipMouseX = MathHelper.Clamp(InputManager.Mouse.WorldXAt(0, SpriteManager.Camera),-225,225);
			fShipMouseY = MathHelper.Clamp(InputManager.Mouse.WorldYAt(0, SpriteManager.Camera),-215,215);
		}
		
		public ICollisionShape GetCollisionShape()
		{
			return objCollider;
		}
		/// <summary>
		/// Only a running ship can die, so rocks touching during hyper-time or after death are
		/// ignored.
		/// </summary>
		public void Collision(Entity objOtherEntity)
		{
			if (currentState == enuShipState.Running)
			{
				if (objOtherEntity is Rock)
				{
					// Play the collision sound:
					if (Info.bSoundFX)
					{
						ContentCentre.sndRockImpact.Play(Info.fSoundVolume);
					}

					// Attach to the rock for fun:
					AttachTo(objOtherEntity, true);

					Die();
				}
			}
		}

		private void Die()
		{
			// Begin state to dead:
			currentState = enuShipState.Dead;
			// Death is reported 0.8 seconds later, not in this frame, leaving time to see the
			// crash.
			Info.objTimerController.SubscribeTimer(ReportDeath, 0.8, false);
		}
		private void ReportDeath()
		{
			// Tell the game screen that the player has died:
			Info.objScrGame.Player_ReportHit();
		}
		
		#endregion
	}
}
