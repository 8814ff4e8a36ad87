/*
 * Runs one play session as a state machine: a start menu, then a running game, then a reload of
 * the same screen when the run ends. It registers itself in Info so entities can report new
 * entities, player hits and warp or checkpoint events back to it. While running, each frame merges
 * newly reported entities, tests every pair of active collidable entities, updates active
 * updateable ones, shows the survival time and removes entities flagged for destruction. A star
 * particle background is emitted and recoloured every frame in every state.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using FlatRedBall;
using FlatRedBall.Input;
using FlatRedBall.Instructions;
using FlatRedBall.AI.Pathfinding;
using FlatRedBall.Graphics;
using FlatRedBall.Graphics.Particle;
using FlatRedBall.Graphics.Animation;
using FlatRedBall.Math.Geometry;

using HyperDodgeSpaceStuff.Screens;
using HyperDodgeSpaceStuff.GameObjects;
using HyperDodgeSpaceStuff.GameObjects.Basics;
using HyperDodgeSpaceStuff.NonGameObjects;

namespace HyperDodgeSpaceStuff.Screens
{
	public class scrGame : Screen
	{
		const string strContentManagerGame = "ScreenGameContentManager";

		DisplayFramerate objDisplayFramerate;
		
		public PlayerShip _PlayerShip { get { return objPlayerShip; } }
		public HTCheckpointEffect _HTCheckpointEffect { get { return objHTCheckpointEffect; } }
		
		Text objTextTime;
		HTCheckpointEffect objHTCheckpointEffect;
		GameMenuController objGameMenuController;
		
		PlayerShip objPlayerShip;
		HUDController objHUDController;
		
		Emitter objStarsEmitter;
		SpriteList objStarParticlesList;
		
		public enum enuGameState
		{
			NotStarted,
			Running,
			Paused,
			Finished
		}
		
		enuGameState currentGameState;
		
		LevelController objLevelController;
		
		List<Entity> lstEntities;
		/// <summary>
		/// Entities reported mid-frame wait here, since adding straight to lstEntities during the
		/// foreach update loop would throw.
		/// </summary>
		List<Entity> lstEntitiesBuffer;
	
		public scrGame() : 
			base(strContentManagerGame)
		{
			
		}
		
		public override void Initialize()
		{
			base.Initialize();
			// Info.objScrGame is how other objects reach this screen; Destroy sets it back to
			// null.
			Info.objScrGame = this;
			if (Info.bDisplayFrameRate) objDisplayFramerate = new DisplayFramerate();
			FlatRedBallServices.GraphicsOptions.BackgroundColor = Microsoft.Xna.Framework.Graphics.Color.Black;
				
			objTextTime = new Text();
			objTextTime.Y = 250;
			objTextTime.Z = 0.11f;
			objTextTime.Spacing = 0.6f;
			objTextTime.HorizontalAlignment = HorizontalAlignment.Center;
			objTextTime.SetPixelPerfectScale(SpriteManager.Camera);
			TextManager.AddText(objTextTime);
			
			objHTCheckpointEffect = new HTCheckpointEffect();
			
			objStarsEmitter = ContentCentre.objEmitterList.FindByName("emiStars");
			objStarsEmitter.Y = 285;
			objStarsEmitter.Z = -0.09f;
			objStarsEmitter.ScaleX = 225;
			// Only ever holds the stars emitted this frame; it is cleared after they are adjusted.
			objStarParticlesList = new SpriteList(1);
			
			lstEntities = new List<Entity>();
			lstEntitiesBuffer = new List<Entity>();
			
			currentGameState = enuGameState.NotStarted;
			// The menu gets the start and back handlers; the game itself is not built until Start
			// is chosen.
			objGameMenuController = new GameMenuController(GameMenu_Start, GameMenu_Back);
		}
		
		public override void Destroy()
		{
			// HUD, level and menu may be absent, since the first two exist only after StartGame
			// and the menu is nulled once used, hence the null checks.
			if (objDisplayFramerate != null) objDisplayFramerate.Destroy();
			if (objGameMenuController != null) objGameMenuController.Destroy();
			
			TextManager.RemoveText(objTextTime);
			objHTCheckpointEffect.Destroy();
			
			if (objHUDController != null) objHUDController.Destroy();
			if (objLevelController != null) objLevelController.Destroy();
			
			foreach (Entity objEntity in lstEntities)
			{
				objEntity.Destroy();
			}
			
			lstEntities.Clear();
			
			foreach (Entity objEntity in lstEntitiesBuffer)
			{
				objEntity.Destroy();
			}
			
			lstEntitiesBuffer.Clear();
			
			Info.objScrGame = null;
			
			base.Destroy();
		}
		
		private void StartGame()
		{
			// With hyper time left the level stays inactive until PlayerShip_HTWarpFinished
			// activates it.
			bool bHyperActive = Info.dHyperTime > 0;
			
			objPlayerShip = new PlayerShip(bHyperActive);
			
			objLevelController = new LevelController();
			if (!bHyperActive) objLevelController.Activate();
			objHUDController = new HUDController(objPlayerShip);
			
			currentGameState = enuGameState.Running;
		}

		public void PlayerShip_HTWarpFinished()
		{
			objLevelController.Activate();
		}

		private void GameOver()
		{
			// Only a strictly longer survival time replaces the best time.
			Info.dLastTime = objLevelController.GetSurvivalTime();
			
			if (Info.dLastTime > Info.dBestTime)
			{
				Info.dBestTime = Info.dLastTime;
				// Set new best
			}
			
			currentGameState = enuGameState.Finished;
		}
		
		public void LevelController_HyperTimeCheckpoint()
		{
			objHTCheckpointEffect.DoAchievementEffect();
		}
		
		private void GameMenu_Start()
		{
			// The menu is destroyed and nulled so the Activity and Destroy null checks skip it
			// afterwards.
			objGameMenuController.Destroy();
			objGameMenuController = null;
			
			StartGame();
		}
		
		private void GameMenu_Back()
		{
			objGameMenuController.Destroy();
			objGameMenuController = null;
			
			MoveToScreen(typeof(scrTitle).FullName);
		}
		
		public override void Activity(bool firstTimeCalled)
		{
			base.Activity(firstTimeCalled);
			
			if (objDisplayFramerate != null) objDisplayFramerate.Update();
			
			objStarsEmitter.TimedEmit(objStarParticlesList);
			foreach (Sprite objParticle in objStarParticlesList)
			{
				// One in four stars wider than 2 (Next(4) returning 3) is doubled in size.
				if (objParticle.ScaleX > 2 && FlatRedBallServices.Random.Next(4) == 3)
				{
					objParticle.ScaleX *= 2;
					objParticle.ScaleY *= 2;
				}
				
				// Speed follows size: a star with ScaleX 6 moves twice as fast, one with ScaleX
				// 1.5 at half speed.
				objParticle.YVelocity *= objParticle.ScaleX / 3;
				
				// Alpha is random up to twice the width, kept within 0.2..1, so wide stars are
				// mostly fully opaque.
				objParticle.Alpha = MathHelper.Clamp((float)FlatRedBallServices.Random.NextDouble() * objParticle.ScaleX * 2, 0.2f, 1);
				
				if (FlatRedBallServices.Random.Next(2) == 1)
				{
					objParticle.Red = (float)FlatRedBallServices.Random.NextDouble();
					objParticle.Green = (float)FlatRedBallServices.Random.NextDouble();
					objParticle.Blue = (float)FlatRedBallServices.Random.NextDouble();
				}
				else
				{
					objParticle.Red = objParticle.Green = objParticle.Blue = 1;
				}
			}
			
			objStarParticlesList.Clear();
			
			objHTCheckpointEffect.Update();
			
			// Do things based on what the game state is:
			if (currentGameState == enuGameState.NotStarted)
			{
				if (objGameMenuController != null) objGameMenuController.Update();
			}
			else if (currentGameState == enuGameState.Running)
			{
				// Escape ends the run through GameOver and skips the rest of the frame.
				if (InputManager.Keyboard.KeyPushed(Microsoft.Xna.Framework.Input.Keys.Escape))
				{
					GameOver();
					return;
				}
				
				objHUDController.Update();
				
				objLevelController.Update();
				
				// Entities reported since the last running frame join the live list before
				// collisions, so they take part from this frame on.
				foreach (Entity objNewEntity in lstEntitiesBuffer)
				{
					lstEntities.Add(objNewEntity);
				}
				lstEntitiesBuffer.Clear();
				
				for (int i = 0; i < lstEntities.Count; i++)
				{
					Entity objEntity = lstEntities[i];
					
					if (objEntity is ICollidable && objEntity._IsActive)
					{
						// Starting at i+1 tests each unordered pair once; both entities are told
						// about the hit.
						for (int j = i + 1; j < lstEntities.Count; j++)
						{
							Entity objCollidingAgainst = lstEntities[j];
							
							if (objCollidingAgainst is ICollidable && objCollidingAgainst._IsActive)
							{
								if (((ICollidable)objEntity).GetCollisionShape().CollideAgainst(((ICollidable)objCollidingAgainst).GetCollisionShape()))
								{
									((ICollidable)objEntity).Collision(objCollidingAgainst);
									((ICollidable)objCollidingAgainst).Collision(objEntity);
								}
							}
						}
					}
				}
				
				
				foreach (Entity objEntity in lstEntities)
				{
					if (objEntity is IUpdateable && objEntity._IsActive)
					{
						((IUpdateable)objEntity).Update();
					}
				}
				
				objTextTime.DisplayText = HelperClass.ConvertTimeToString(objLevelController.GetSurvivalTime());
				
				// Clean up
				Entity[] objEntities = new Entity[lstEntities.Count];
				lstEntities.CopyTo(objEntities);
				foreach (Entity objDestroyMe in objEntities)
				{
					if (objDestroyMe._DestroyMe)
					{
						objDestroyMe.Destroy();
						lstEntities.Remove(objDestroyMe);
					}
				}
			}
			else if (currentGameState == enuGameState.Finished)
			{
				// Reloading this screen returns to the NotStarted menu with fresh state.
				MoveToScreen(typeof(scrGame).FullName);
			}
		}
		
		/// <summary>
		/// Only live-list entities are tested, not buffered ones; the result is null rather than an
		/// empty list when nothing overlaps, so callers must check for null.
		/// </summary>
		public List<Entity> CollisionWith(GameObjects.CollisionShapes.ICollisionShape objCollisionShape)
		{
			List<Entity> lstEntitiesReturn = new List<Entity>();
			
			for (int i = 0; i < lstEntities.Count; i++)
			{
				Entity objEntity = lstEntities[i];
				
				if (objEntity is ICollidable && objEntity._IsActive && ((ICollidable)objEntity).GetCollisionShape().CollideAgainst(objCollisionShape))
				{
					lstEntitiesReturn.Add(objEntity);
				}
			}
			
			if (lstEntitiesReturn.Count > 0) return lstEntitiesReturn;
			else return null;
		}
		
		public void ReportNewEntity(Entity objNewEntity)
		{
			lstEntitiesBuffer.Add(objNewEntity);
		}
		
		/// <summary>
		/// Hits outside the Running state are ignored, so repeated hits cannot rerun GameOver.
		/// </summary>
		public void Player_ReportHit()
		{
			if (currentGameState == enuGameState.Running) GameOver();
		}
		
	}
}
