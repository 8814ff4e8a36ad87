/*
 * Recycles Rock objects through a queue. Fifteen rocks are built up front, CreateRock takes one
 * off the front and activates it, and ReportAvailableRock puts a finished rock back at the end.
 */
using HyperDodgeSpaceStuff.GameObjects;
using System.Collections.Generic;

namespace HyperDodgeSpaceStuff.NonGameObjects
{
    public class RockPool
    {
        // Constants
			const int iPooledRocksCount = 15;
		
		Queue<Rock> queAvailableRocks;

		public RockPool()
		{
			queAvailableRocks = new Queue<Rock>(iPooledRocksCount);

			// Init with a set number of rocks:
			for (int i = 0; i < iPooledRocksCount; i++)
			{
				AddRockToQueue();
			}
		}
		
		private void AddRockToQueue()
		{
			queAvailableRocks.Enqueue(new Rock(this));
		}
		public void ReportAvailableRock(Rock objRock)
		{
			queAvailableRocks.Enqueue(objRock);
		}
		
		public void CreateRock(float fX, float fVerticalSpeed, bool bAimForPlayer, float fHorizontalMoveFactor)
		{
			// An empty queue grows the pool by one new rock, so a sixteenth request while fifteen
			// rocks are out still succeeds.
			if (queAvailableRocks.Count < 1)
			{
				AddRockToQueue();
			}
			Rock objRock = queAvailableRocks.Dequeue();
			objRock.Activate(fX, fVerticalSpeed, bAimForPlayer, fHorizontalMoveFactor);
		}
    }
}
