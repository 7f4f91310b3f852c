using UnityEngine;


namespace UnityStandardAssets.Cameras
{
    public abstract class AbstractTargetFollower : MonoBehaviour
    {
        public Transform m_Target; // the object to follow

        // Declares no Awake, so the rig's own runs.
        void FixedUpdate()
        {
            if (m_Target != null)
            {
                FollowTarget(Time.deltaTime);
            }
        }

        protected abstract void FollowTarget(float deltaTime);
    }
}
