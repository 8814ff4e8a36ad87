/*
 * Paces a survival run. After a short start-up it alternates timed rock waves and breaks and
 * raises difficulty after each break. During waves it spawns rocks from a pool with a random
 * interval, size and speed change, and it records HyperTime checkpoints. A HyperTime saved by the
 * previous game is consumed at construction, and Activate fast-forwards the difficulty and
 * survival clock as if that much time had passed. Update must run every frame; Destroy writes the
 * newest checkpoint back to Info for a later game.
 */
using System;
using System.Linq;
using FlatRedBall;
using Microsoft.Xna.Framework;

namespace HyperDodgeSpaceStuff.NonGameObjects
{
    /// <summary>
    /// On State InRun, a normal distribution is used to adjust rock speed and size.
    /// Also the number of rocks fly per second is increased
    /// </summary>
    public class LevelController
    {
        enum enuState
        {
            NotActive,
            StartingUp,
            InRun,
            InBreak
        }

        private const int iRUNDURATIONINITIAL=11; //seconds
        private const int iRUNDURATIONINCREASERATE=5;
        private const int iBREAKDURATION = 4; //seconds
        private const int iSTARTUPDURATION = 2; //seconds
        /// <summary>
        /// Difficulty runs 2, 4, 6, 8 and 10; once it is at 10, each further increase lengthens a
        /// run by 5 s instead.
        /// </summary>
        private const int iLEVELPROGRESSATSTART=2;
        private const int iLEVELPROGRESSINCREASERATE=2; //every increase cycle, add milestone
        private const int iLEVELPROGRESSMAX=10;

        private RockPool objRockPool;

        private enuState currentState;
        /// <summary>
        /// HyperTime carried in from the previous game; Info.dHyperTime is zeroed so it is used
        /// only once.
        /// </summary>
        private double dPrevHyperTime;
        /// <summary>
        /// Last checkpoint reached in this game; it stays 0 until one is reached.
        /// </summary>
        private double dNewHyperTime;

        private int iLevelProgress;
        private int iRunDuration;

        private double dStartTime;
        private double dTimeOfLastStateSwitch;
        private double dTimeOfNextHyperTime;

        private double dTimeOfLastRock;
        private double dTimeToWaitNextRock;

        public LevelController()
        {
            currentState = enuState.NotActive;

            objRockPool = new RockPool();
            dStartTime = 0;
            dNewHyperTime = 0;
            dPrevHyperTime = Info.dHyperTime; //save the old HyperTime
            Info.dHyperTime = 0.0d; //reset HyperTime
        }

        public void Activate()
        {
            currentState = enuState.StartingUp;
            // Backdating the start makes GetSurvivalTime include the carried time, e.g. 30 s
            // carried means the clock reads 30 at once.
            dStartTime = (TimeManager.CurrentTime - dPrevHyperTime); //correct the sum up survival time with the old HyperTime
            dTimeOfLastStateSwitch = TimeManager.CurrentTime;

            iLevelProgress = iLEVELPROGRESSATSTART;
            iRunDuration = iRUNDURATIONINITIAL;
            
            // Replays one difficulty step per run-plus-break cycle covered by the carried time.
            // Example with 30 s: 0 then 15 then 30, giving two steps, so the level goes from 2 to
            // 6.
            double dTimeForward=0.0d;
            while (dTimeForward < dPrevHyperTime)
            {
                dTimeForward += (iRunDuration + iBREAKDURATION);
                IncreaseLevelDifficulty();
            }
            // The first checkpoint falls 2 s before the end of the first break: now + 2 + 11 + 4 -
            // 2 = now + 15 at the initial run length. A fresh game with nothing carried waits one
            // more cycle, to now + 30.
            dTimeOfNextHyperTime = TimeManager.CurrentTime + iSTARTUPDURATION + iRunDuration  + iBREAKDURATION - 2;
            if (dPrevHyperTime == 0)
                dTimeOfNextHyperTime += (iRunDuration + iBREAKDURATION); //+1run

            dTimeToWaitNextRock = 0.0d;
        }

        public void Destroy()
        {
            // Publishes the last checkpoint reached; it is 0 if none was reached, so the next game
            // starts from scratch.
            Info.dHyperTime = dNewHyperTime;
        }

        public void Update()
        {
            //state switcher
            if (currentState == enuState.StartingUp && TimeManager.CurrentTime > (dTimeOfLastStateSwitch + iSTARTUPDURATION))
            {
                currentState = enuState.InRun;
                dTimeOfLastStateSwitch = TimeManager.CurrentTime;
            }
            else if (currentState == enuState.InRun && TimeManager.CurrentTime > (dTimeOfLastStateSwitch + iRunDuration))
            {
                currentState = enuState.InBreak;
                dTimeOfLastStateSwitch = TimeManager.CurrentTime;
            }
            else if (currentState == enuState.InBreak && TimeManager.CurrentTime > (dTimeOfLastStateSwitch + iBREAKDURATION))
            {
                currentState = enuState.InRun;
                dTimeOfLastStateSwitch = TimeManager.CurrentTime;

                IncreaseLevelDifficulty();
            }

            //rock creator
            if (currentState == enuState.InRun && TimeManager.CurrentTime>(dTimeOfLastRock+dTimeToWaitNextRock))
            {
                dTimeOfLastRock = TimeManager.CurrentTime;

                //determin dTimeToWaitNextRock
                dTimeToWaitNextRock = MathHelper.Clamp(HelperClass.GetNormalRandom(0.2f, 0.8f) - (iLevelProgress) * 0.04f, 0.2f, 0.8f); //per second
                
                //determin Size
                int iRockSize = (int)(MathHelper.Clamp(HelperClass.GetNormalRandom(50.0f, 250.0f)+20.0f+(iLevelProgress)*8,50,250));
               
                //determin chanche for Slower or faster Echange
                Boolean bSpeedChange =(FlatRedBallServices.Random.NextDouble()<0.2f+(iLevelProgress)*0.02f);

                //determin new Speed
                float fSpeedChangeForce = MathHelper.Clamp(HelperClass.GetNormalRandom(-0.1f, 1.1f) - 0.3f + iLevelProgress * 0.03f, 0f, 1.0f);

                // Random.Next excludes its upper bound, so X runs from -205 to 204.
                int iX = FlatRedBallServices.Random.Next(-205, 205);
                objRockPool.CreateRock(iX, iRockSize, bSpeedChange, fSpeedChangeForce);
            }

            //HyperTime checkpoint
            if (TimeManager.CurrentTime > dTimeOfNextHyperTime && Info.objScrGame._PlayerShip._CurrentState == GameObjects.PlayerShip.enuShipState.Running)
            {
                // Survival time is rounded to the nearest 5 s, minus one run-plus-break cycle, so
                // a resumed game starts one cycle back. Example: 29.6 s with a run of 11 gives 30
                // - 15 = 15.
                dNewHyperTime = Math.Round((GetSurvivalTime() /5.0d) ) * 5.0d  - (iRunDuration+iBREAKDURATION);
                dTimeOfNextHyperTime += iRunDuration + iBREAKDURATION;
                // Once at max level, each gap gets a further 5 s on top of the current cycle
                // length.
                if (iLevelProgress >= iLEVELPROGRESSMAX)
                    dTimeOfNextHyperTime += 5.0d;

                Info.objScrGame.LevelController_HyperTimeCheckpoint();
            }
        }

        private void IncreaseLevelDifficulty()
        {
            if (iLevelProgress < iLEVELPROGRESSMAX)
            {
                iLevelProgress = Math.Min(iLevelProgress + iLEVELPROGRESSINCREASERATE, iLEVELPROGRESSMAX);
            }
            else
            {
                iRunDuration += iRUNDURATIONINCREASERATE;
            }
        }

        public double GetSurvivalTime()
        {
            // Returns 0 until Activate has set a start time.
            if (dStartTime == 0)
                return 0.0;
            else
                return (TimeManager.CurrentTime - dStartTime);
        }
    }
}
