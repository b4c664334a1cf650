// Stand-in for the Spine runtime's skeleton animation component: it keeps the tint and the
// animation the game sets; nothing is drawn.
using UnityEngine;

namespace Spine
{
    public class Skeleton
    {
        public float r = 1, g = 1, b = 1;
    }
}

namespace Spine.Unity
{
    public class SkeletonAnimation : Behaviour
    {
        public Skeleton Skeleton = new Skeleton();
        public string AnimationName;
        public bool loop;

        internal override Component Copy()
        {
            var copy = (SkeletonAnimation)base.Copy();
            copy.Skeleton = new Skeleton { r = Skeleton.r, g = Skeleton.g, b = Skeleton.b };
            return copy;
        }
    }
}
