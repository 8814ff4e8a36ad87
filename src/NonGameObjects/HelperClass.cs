/*
 * Static helpers for formatting elapsed seconds as text and for drawing a centre-weighted random
 * number.
 */
using System;

namespace HyperDodgeSpaceStuff.NonGameObjects
{
    public class HelperClass
    {
        public static String ConvertTimeToString(double dTime)
        {
            // Formats seconds as mm:ss.hh with each part truncated; e.g. 125.678 gives 02:05.67.
            return Math.Floor(dTime / 60).ToString("00") + ":"
                + Math.Floor(dTime % 60).ToString("00") + "."
                + Math.Floor(dTime * 100 % 100).ToString("00");
        }

        public static float GetNormalRandom(float fMin, float fMax)
        {
            // Summing three uniform draws, each up to a third of the range, stays within [fMin,
            // fMax) but clusters values toward the middle.
            float fSliceSize = (fMax - fMin) / 3.0F;
            return fMin
                + (float)FlatRedBall.FlatRedBallServices.Random.NextDouble() * fSliceSize
                + (float)FlatRedBall.FlatRedBallServices.Random.NextDouble() * fSliceSize
                + (float)FlatRedBall.FlatRedBallServices.Random.NextDouble() * fSliceSize;
        }
    }
}
