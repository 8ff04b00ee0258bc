// Stand-in for the Cinemachine package: the cameras and dolly track component the game sets,
// kept as plain fields (nothing is filmed).
using UnityEngine;

namespace Cinemachine
{
    public class CinemachineFreeLook : MonoBehaviour
    {
        public Transform m_LookAt;
        public Transform m_Follow;
    }

    public class CinemachineVirtualCamera : MonoBehaviour
    {
        public Transform m_LookAt;

        /// <summary>
        /// The pipeline component of type T, which here sits on the camera's own GameObject.
        /// </summary>
        public T GetCinemachineComponent<T>() where T : CinemachineComponentBase
        {
            return GetComponent<T>();
        }
    }

    public class CinemachineComponentBase : MonoBehaviour
    {
    }

    public class CinemachineTrackedDolly : CinemachineComponentBase
    {
        public float m_PathPosition;
    }
}
