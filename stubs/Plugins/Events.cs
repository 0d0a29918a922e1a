// Stand-in for UnityEngine.UI, UnityEngine.Events and the Spine examples namespace: the scripts import them
// without using their types, so each holds one plain type of its package for the namespace to exist.
namespace UnityEngine.UI
{
    public class Text : Behaviour { }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
}

namespace Spine.Unity.Examples
{
    public class SkeletonGhost : UnityEngine.MonoBehaviour { }
}
