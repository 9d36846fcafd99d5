// Stand-in for Spine's AnimationState: sets the animation playing on a track, refusing names the skeleton does not hold.
using System;

namespace Spine
{
    public class AnimationState
    {
        private readonly Func<string, bool> hasAnimation;

        public AnimationState(Func<string, bool> hasAnimation)
        {
            this.hasAnimation = hasAnimation;
        }

        /// <summary>
        /// Plays the named animation on the track; throws ArgumentException if the skeleton has no
        /// animation of that name.
        /// </summary>
        public void SetAnimation(int trackIndex, string animationName, bool loop)
        {
            if (animationName == null || !hasAnimation(animationName))
            {
                throw new ArgumentException("Animation not found: " + animationName, "animationName");
            }
        }
    }
}
