using FlatRedBall.Math.Geometry;
namespace HyperDodgeSpaceStuff.GameObjects.CollisionShapes
{
	/// <summary>
	/// Dispatches by concrete type to the Line overloads; any other shape type never collides.
	/// </summary>
	public class CollisionShapeLine : Line, ICollisionShape
	{
		// Some of this has been taken directly from the FlatRedBall 3.3 Collidable Line Component.
		
		public bool CollideAgainst(ICollisionShape objCollisionShape)
		{
			// Check against different shapes
			if (objCollisionShape is CollisionShapeRectangle)
			{
				return CollideAgainst((AxisAlignedRectangle)objCollisionShape);
			}
			else if (objCollisionShape is CollisionShapeCircle)
			{
				return CollideAgainst((Circle)objCollisionShape);
			}
			else if (objCollisionShape is CollisionShapeLine)
			{
				return CollideAgainst((Line)objCollisionShape);
			}
			else if (objCollisionShape is CollisionShapePolygon)
			{
				return CollideAgainst((Polygon)objCollisionShape);
			}
			
			// Else return false
			return false;
		}
		/// <summary>
		/// Forces the line's world position to follow its parent now instead of waiting for the
		/// engine's frame update.
		/// </summary>
		public void UpdateDependencies()
		{
			ForceUpdateDependencies();
		}
		
	}
}
