/*
 * Plays a short timed flash: a large tinted overlay flickers on, off and on, then fades, and in
 * the achievement variant a HyperTime message appears and fades as well. DoAchievementEffect and
 * DoWarpEffect set the variant and start the sequence only when it is idle. Update must be called
 * each frame; it runs the next numbered step whenever its scheduled time has passed. Destroy
 * removes both sprites.
 */
using FlatRedBall;
using FlatRedBall.Graphics;

namespace HyperDodgeSpaceStuff.NonGameObjects
{
    public class HTCheckpointEffect
    {
        /// <summary>
        /// Warp differs from Achievement only by not showing the message.
        /// </summary>
        enum enuEffectType
        {
            Achievement,
            Warp
        }

        private enuEffectType currentEffectType;

        private Sprite objThunder;
        private Sprite objHyperTimeMessage;

        /// <summary>
        /// 0 means idle and 1 to 6 are the steps of a running sequence; the last step sets -1 so
        /// that the increment returns it to 0.
        /// </summary>
        private int iCurrentState;
        /// <summary>
        /// Absolute TimeManager time after which the next step runs.
        /// </summary>
        private double dTimeNextState;

        public HTCheckpointEffect()
        {
            //thunder
            objThunder = SpriteManager.AddSprite(ContentCentre.texSinglePixel);
            objThunder.X = 0.0f;
            objThunder.Y = 10.0f;
            objThunder.Z = -0.079f;
            // A one-pixel texture scaled by 225 each way covers a 450 by 450 square centred at (0,
            // 10).
            objThunder.ScaleX =225;
            objThunder.ScaleY = 225;
            objThunder.Alpha = 0.0f;
            objThunder.Red = 0.75390625f;
            objThunder.Green = 0.98828125f;
            objThunder.Blue = 0.99609375f;
            objThunder.ColorOperation = ColorOperation.ModulateBlend;

            objHyperTimeMessage = SpriteManager.AddSprite(ContentCentre.texHyperTimeMessage);
            objHyperTimeMessage.X = 0.0f;
            objHyperTimeMessage.Y = 60.0f;
            objHyperTimeMessage.Z = -0.08f;
            objHyperTimeMessage.ScaleX = objHyperTimeMessage.Texture.Width / 2; //base unit
            objHyperTimeMessage.ScaleY = objHyperTimeMessage.Texture.Height / 2; //base unit
            objHyperTimeMessage.Alpha = 0;

            currentEffectType = enuEffectType.Achievement;
            iCurrentState = 0;
            dTimeNextState = 0;
        }

        public void Destroy()
        {
            SpriteManager.RemoveSprite(objThunder);
            SpriteManager.RemoveSprite(objHyperTimeMessage);
        }

        public void Update()
        {
            // Each step runs once after its deadline, schedules the next one and increments the
            // state. Timeline from start: a 0.3 s wait, then on for 0.05 s, off for 0.05 s, on for
            // 0.1 s, a 1 s fade, and a 1 s wait before reset, about 2.5 s in all.
            if (iCurrentState > 0 && TimeManager.CurrentTime > dTimeNextState)
            {
                if (iCurrentState == 1)
                {
                    objThunder.Alpha = 1.0f;
                    dTimeNextState = TimeManager.CurrentTime + 0.05d;
                }
                else if (iCurrentState == 2)
                {
                    objThunder.Alpha = 0.0f;
                    dTimeNextState = TimeManager.CurrentTime + 0.05d;
                }
                else if (iCurrentState == 3)
                {
                    objThunder.Alpha = 1.0f;
                    dTimeNextState = TimeManager.CurrentTime + 0.10d;
                }
                else if (iCurrentState == 4)
                {
                    // At -1 per second the overlay fades from 1 to 0 in the second before step 5.
                    // The message fades at half that rate and reaches 0 just as step 6 runs two
                    // seconds later.
                    objThunder.AlphaRate = -1.0f;

                    if (currentEffectType == enuEffectType.Achievement)
                    {
                        objHyperTimeMessage.Alpha = 1.0f;
                        objHyperTimeMessage.AlphaRate = -0.5f;
                    }
                        // This deadline is set for both variants.
                        dTimeNextState = TimeManager.CurrentTime + 1.0d;
                }
                else if (iCurrentState == 5)
                {
                    objThunder.Alpha = 0.0f;
                    objThunder.AlphaRate =0;
                    
                    dTimeNextState = TimeManager.CurrentTime + 1.0d;
                }
                else if (iCurrentState == 6)
                {
                    objHyperTimeMessage.Alpha = 0;
                    objHyperTimeMessage.AlphaRate = 0;
                
                    dTimeNextState = 0;
                    // -1 plus the increment below returns the effect to idle, so DoEffect will
                    // accept a new start.
                    iCurrentState = -1;
                }

                iCurrentState ++;
            }
        }


        private void DoEffect()
        {
            // A call during a running sequence does not restart it, but the public setters have
            // already changed currentEffectType, which step 4 reads if it has not run yet.
            if (iCurrentState == 0)
            {
                iCurrentState = 1;

                if (Info.bSoundFX == true)
                    ContentCentre.sndThunder.Play(Info.fSoundVolume);

                // The thunder sound plays at once, and the first flash follows 0.3 s later.
                dTimeNextState = TimeManager.CurrentTime + 0.3d;
            }
        }

        public void DoAchievementEffect()
        {
            currentEffectType = enuEffectType.Achievement;
            DoEffect();
        }

        public void DoWarpEffect()
        {
            currentEffectType = enuEffectType.Warp;
            DoEffect();
        }
    }
}
