// Stand-in for Spine's SkeletonAnimation component: a skeleton with a set of animation names and the state that plays them.
using System.Collections.Generic;
using UnityEngine;

namespace Spine.Unity
{
    public class SkeletonAnimation : MonoBehaviour
    {
        /// <summary>
        /// The animations the skeleton holds (set by the host in place of the skeleton data).
        /// </summary>
        public List<string> animationNames = new List<string>();

        private Spine.AnimationState mState;

        public Spine.AnimationState state
        {
            get
            {
                if (mState == null)
                {
                    mState = new Spine.AnimationState(HasAnimation);
                }
                return mState;
            }
        }

        private bool HasAnimation(string animationName)
        {
            return animationNames != null && animationNames.Contains(animationName);
        }
    }
}
