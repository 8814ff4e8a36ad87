using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using FlatRedBall;

using FlatRedBall.Graphics.Animation;

namespace HyperDodgeSpaceStuff.GameObjects.Basics
{
    /// <summary>
    /// A sprite that adds itself to SpriteManager on its first texture or animation change. It
    /// sizes itself to the first texture it is given. It can call back once an animation's length
    /// has elapsed.
    /// </summary>
    public class ExtendedSprite : Sprite
    {
        #region Helper Subclasses & Delegates

        public delegate void delAnimationTimerHandler(ExtendedSprite objSprite);

        #endregion


        #region Constructors

        private bool bIsManaged;

        //Constructor overloads
        private ExtendedSprite(float fX, float fY, float fZ) : base()
        {
            //This constructor completely avoids attaching to an entity, and instead simply
            //uses and defaults a normal set of parameters.

            bIsManaged = false;

            // This constructor alone leaves the sprite unmanaged. The public constructors always
            // follow it with ChangeSprite, which registers the sprite.
            this.X = fX;
            this.Y = fY;
            this.Z = fZ;

            objAnimationTimer = null;
            
        }

        public ExtendedSprite(float fX, float fY, float fZ, Texture2D texTexture) : this(fX, fY, fZ)
        {
            ChangeSprite(texTexture, false);
        }

        /// <summary>
        /// The sprite starts at the parent's position and follows it once attached.
        /// </summary>
        public ExtendedSprite(Entity objParentEntity, Texture2D texTexture) : this(objParentEntity.X, objParentEntity.Y, objParentEntity.Z)
        {
            //Attach to Entity
            this.AttachTo(objParentEntity, false);

            ChangeSprite(texTexture, false);
        }


        public virtual void Destroy()
        {
            // A running animation's callback is dropped, so it never fires on a destroyed sprite.
            UnsubscribeAnimationTimer();

            // Only a sprite that ChangeSprite registered is removed from SpriteManager.
            if (bIsManaged)
            {
                FlatRedBall.SpriteManager.RemoveSprite(this);
            }
        }

        #endregion

        #region Sprite Parameters (Mirroring & Sprite Content)

        public void Mirror()
        {
            Mirror(!this.FlipHorizontal);
        }

        /// <summary>
        /// Used only while animation chains exist. Index 0 of the current array is the unmirrored
        /// chain and index 1 the mirrored one, and switching restarts at frame 0.
        /// </summary>
        public void Mirror(bool bMirror)
        {
            this.FlipHorizontal = bMirror;

            if (AnimationChains.Count > 0)
            {
               
                if (!bMirror)
                {
                    this.SetAnimationChain(aniCurrentAnimation[0], 0);
                }
                else
                {
                    this.SetAnimationChain(aniCurrentAnimation[1], 0);
                }
                
            }
        }

        public void ChangeSprite(Texture2D texTarget, bool bMirror)
        {
            // The texture is set first, because it clears the animation chains, so Mirror then
            // only flips.
            ChangeSprite(texTarget);
            Mirror(bMirror);
        }

        /// <summary>
        /// The scale check runs before the new texture is assigned, because it looks for a missing
        /// texture. Only the first texture sizes the sprite, and later textures keep that size.
        /// </summary>
        public void ChangeSprite(Texture2D texTarget)
        {
            if (!bIsManaged)
            {
                FlatRedBall.SpriteManager.AddSprite(this);
                bIsManaged = true;
            }

            //Check whether to scale sprite to texture (if first ever time changing texture)
            bool bMustScale = ChangeSprite_MustScale();

            //Set the new texture and set animate to off if it was on
            this.Texture = texTarget;
            this.Animate = false;

            //Clear animations
            this.AnimationChains.Clear();

            //Do last part of ScaleSprite if required
            if (bMustScale)
            {
                ChangeSprite_Scale(texTarget);
            }

            //Unsubscribe timer
            UnsubscribeAnimationTimer();
        }

        /// <summary>
        /// aniTarget[0] must hold at least one frame, since its first frame's texture is read when
        /// scaling. Mirroring also needs aniTarget[1].
        /// </summary>
        public void ChangeSprite(AnimationChain[] aniTarget, bool bMirror, delAnimationTimerHandler delHandler)
        {
            ChangeSprite(aniTarget, delHandler);
            Mirror(bMirror);
        }

        public void ChangeSprite(AnimationChain[] aniTarget, delAnimationTimerHandler delHandler)
        {
            if (!bIsManaged)
            {
                FlatRedBall.SpriteManager.AddSprite(this);
                bIsManaged = true;
            }

            // Kept so Mirror can switch between the two chains later.
            aniCurrentAnimation = aniTarget;

            //Check whether to scale sprite to texture (if first ever time changing texture)
            bool bMustScale = ChangeSprite_MustScale();

            //Set the new animations
            this.SetAnimationChain(aniTarget[0], 0);
            this.Animate = true;

            //Do last part of ScaleSprite if required
            if (bMustScale)
            {
                ChangeSprite_Scale(aniTarget[0][0].Texture);
            }

            // Drops the previous animation's callback, so only the newest handler can fire. A null
            // handler means no callback.
            UnsubscribeAnimationTimer();
            if (delHandler != null)
            {
                SubscribeAnimationTimer(delHandler);
            }
        }

        #endregion

        #region Sub-Methods of ChangeSprite:

        private bool ChangeSprite_MustScale()
        {
            bool bMustScale = false;
            if (this.Texture == null || this.AnimationChains == null)
            {
                bMustScale = true;
            }

            return bMustScale;
        }

        private void ChangeSprite_Scale(Texture2D texTarget)
        {
            // Scale is half the size. A 64x32 texture gives ScaleX 32 and ScaleY 16.
            this.ScaleX = texTarget.Width * 0.5f;
            this.ScaleY = texTarget.Height * 0.5f;
        }

        #endregion

        #region Animation & Timing

        private NonGameObjects.TimerController.classTimer objAnimationTimer;
        private delAnimationTimerHandler delCurrentAnimationTimerHandler;
        private AnimationChain[] aniCurrentAnimation;

        private void SubscribeAnimationTimer(delAnimationTimerHandler delHandler)
        {
            //Unsubscribe timer if still active
            UnsubscribeAnimationTimer();

            //Set new timer
            delCurrentAnimationTimerHandler = delHandler;
            // This is a one-shot timer on the shared controller, lasting one pass of the chain
            // just set. Pausing the controller also delays it.
            objAnimationTimer = NonGameObjects.Info.objTimerController.SubscribeTimer(
                AnimationFinished, this.CurrentChain.TotalLength, false);
        }

        private void UnsubscribeAnimationTimer()
        {
            //Unsubscribe timer if still active
            if (objAnimationTimer != null)
            {
                NonGameObjects.Info.objTimerController.UnsubscribeTimer(objAnimationTimer);
                objAnimationTimer = null;
            }
        }

        private void AnimationFinished()
        {
            // Cleared before the handler runs, so a new timer the handler subscribes keeps its
            // handle.
            objAnimationTimer = null;
            delCurrentAnimationTimerHandler(this);
        }
        #endregion
    }
}
