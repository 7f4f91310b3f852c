using UnityEngine;


namespace UnityStandardAssets.Cameras
{
    public class AutoCam : PivotBasedCameraRig
    {
        public float m_MoveSpeed = 3; // how fast the rig moves to the target's position
        public float m_TurnSpeed = 1; // how fast the rig turns to the target's facing
        public float m_RollSpeed = 0.2f; // how fast the rig rolls to the target's up

        private Vector3 m_RollUp = Vector3.up;

        protected override void FollowTarget(float deltaTime)
        {
            transform.position = Vector3.Lerp(transform.position, m_Target.position, deltaTime * m_MoveSpeed);
            m_RollUp = Vector3.Lerp(m_RollUp, m_Target.up, deltaTime * m_RollSpeed).normalized;
            transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation(m_Target.forward, m_RollUp), deltaTime * m_TurnSpeed);
        }
    }
}
