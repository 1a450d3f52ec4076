// Stand-in for the Spine runtime's SkeletonAnimation, written for this project: it holds the two values the scripts set.
using UnityEngine;

namespace Spine.Unity
{
    public class SkeletonAnimation : MonoBehaviour
    {
        public float timeScale = 1;
        public string AnimationName;
    }
}
