/*
 * Base for game objects that FlatRedBall positions. Each new instance reports itself to the game
 * screen in Info.objScrGame, so that screen must already be set. A private flag records whether
 * the object is in the SpriteManager's managed list, so it is added and removed at most once.
 */
using FlatRedBall;
using HyperDodgeSpaceStuff.NonGameObjects;

namespace HyperDodgeSpaceStuff.GameObjects.Basics
{
	/// <summary>
	/// Entity abstract class
	/// </summary>
	public abstract class Entity : PositionedObject
	{
		#region Fields
		
		protected ExtendedSprite objSprite;
		protected bool bDestroyMe = false;
		private bool bIsManaged = false;
		protected bool bIsActive = true;

		#endregion

		#region Properties

		public bool _DestroyMe
		{
			get { return bDestroyMe; }
		}
		public bool _IsActive
		{
			get { return bIsActive; }
		}
		protected bool _IsManaged
		{
			get { return bIsManaged; }
		}

		#endregion

		#region Constructors

		public Entity()
		{
			// Add the entity to the list of new Entity items
			// so it is updated in the appropriate time:
			Info.objScrGame.ReportNewEntity(this);
		}

		/// <summary>
		/// Takes the object out of the SpriteManager only if MakeEntityManaged added it; otherwise
		/// it does nothing.
		/// </summary>
		public virtual void Destroy()
		{
			if (bIsManaged)
			{
				FlatRedBall.SpriteManager.RemovePositionedObject(this);
			}
		}

		#endregion
		
		#region Methods
		
		protected void MakeEntityManaged()
		{
			if (bIsManaged == false)
			{
				FlatRedBall.SpriteManager.AddPositionedObject(this);
				bIsManaged = true;
			}
		}
		protected void MakeEntityUnManaged()
		{
			if (bIsManaged)
			{
				FlatRedBall.SpriteManager.RemovePositionedObject(this);
				bIsManaged = false;
			}
		}

		#endregion
	}
}
