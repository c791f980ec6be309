// Stand-in for the Cinemachine, Timeline and Playables plug-ins: plain holders for what the scripts set
// (the dolly's path position, the brain's enabled state). Nothing moves a camera here.
namespace Cinemachine
{
    using UnityEngine;

    public class CinemachineBrain : MonoBehaviour { }
    public class CinemachineVirtualCameraBase : MonoBehaviour { }
    public class CinemachineComponentBase : MonoBehaviour { }

    public class CinemachineTrackedDolly : CinemachineComponentBase
    {
        public float m_PathPosition;
    }

    public class CinemachineVirtualCamera : CinemachineVirtualCameraBase
    {
        /// <summary>The pipeline stage, kept on the virtual camera's object.</summary>
        public T GetCinemachineComponent<T>() where T : CinemachineComponentBase { return GetComponent<T>(); }
    }
}

namespace UnityEngine.Playables
{
    public class PlayableAsset : ScriptableObject { }
    public class PlayableDirector : Behaviour { }
}

namespace UnityEngine.Timeline
{
    public class TimelineAsset : UnityEngine.Playables.PlayableAsset { }
}
