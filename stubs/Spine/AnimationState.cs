// Stand-in for Spine's AnimationState: sets the animation playing on a track, refusing names the skeleton does not hold.
using System;
using System.Collections.Generic;

namespace Spine
{
    public class AnimationState
    {
        private readonly Func<string, bool> hasAnimation;
        private readonly Dictionary<int, string> current = new Dictionary<int, string>();

        public AnimationState(Func<string, bool> hasAnimation)
        {
            this.hasAnimation = hasAnimation;
        }

        /// <summary>
        /// Makes the named animation the current one on the track; throws ArgumentException if the
        /// skeleton has no animation of that name (the track keeps what it had).
        /// </summary>
        public void SetAnimation(int trackIndex, string animationName, bool loop)
        {
            if (animationName == null || !hasAnimation(animationName))
            {
                throw new ArgumentException("Animation not found: " + animationName, "animationName");
            }
            current[trackIndex] = animationName;
        }

        /// <summary>
        /// The name of the animation last set on the track, or null if none.
        /// </summary>
        public string GetCurrentName(int trackIndex)
        {
            string name;
            return current.TryGetValue(trackIndex, out name) ? name : null;
        }
    }
}
