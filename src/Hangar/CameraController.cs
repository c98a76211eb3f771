using UnityEngine;

namespace Hangar
{
    /// <summary>
    /// Raises the lift, makes the camera follow it, and recycles background tiles vertically.
    /// </summary>
    public class CameraController : MonoBehaviour
    {
        public GameController m_GameController;

        // back
        public Transform[] m_HangarBack;
        private float m_BackDist;

        // lift
        public float m_LiftSpeed;
        
        // Set biên nguyên cho back-ground (đáy và trên chèn vào nhau)
        public Transform m_Lane1;
        public Transform m_BottomRight;

        // Điều khiển lift gắn bị với moving rocket
        public Transform m_Lift;

        // Điều khiển camera để coi nguyên bệ phóng
        public float m_CameraSpeed;
        private Vector3 m_CameraPost;

        private float m_CameraOffset;

        void Start ()
        {
            // Hướng đi cho Back-ground
            m_BackDist = Mathf.Abs(m_HangarBack[1].position.y - m_HangarBack[0].position.y);

            // Điều khiển camera
            m_CameraPost = Camera.main.transform.position;
            // Camera height above the lift, kept while following.
            m_CameraOffset = m_CameraPost.y - m_Lift.position.y;
        }

        private void FixedUpdate()
        {
            // Moves the boss state from 2 to 3 on the next physics step, which stops the lift in
            // Update.
            if (m_GameController.m_BossState == 2)
            {
                m_GameController.m_BossState = 3;
            }
        }

        private void Update()
        {
            if (m_GameController.gameState != 2)
            {
                return;
            }

            // Kích hoạt camera
            Vector3 p_CameraPost = Camera.main.transform.position;

            // The camera only rises, capped at the target so it does not overshoot.
            if (p_CameraPost.y < m_CameraPost.y)
            {
                float p_Dist = Time.deltaTime * m_CameraSpeed;
                // Kiểm tra chưa đến điểm cuối
                if (p_CameraPost.y + p_Dist > m_CameraPost.y)
                {
                    p_CameraPost.y = m_CameraPost.y;
                }
                else
                {
                    p_CameraPost.y += p_Dist;
                }
                Camera.main.transform.position = p_CameraPost;
            }

            // Kích background
            Transform p_First = m_HangarBack[0];
            Transform p_Last = m_HangarBack[0];
            for (int i = 1; i < m_HangarBack.Length; i ++)
            {
                if (p_First.position.y > m_HangarBack[i].position.y)
                {
                    p_First = m_HangarBack[i];
                }
                if (p_Last.position.y < m_HangarBack[i].position.y)
                {
                    p_Last = m_HangarBack[i];
                }
            }

            // Kiểm tra tấm nền thấp nhất đã ra khỏi tầm nhìn camera: chuyển lên trên cùng
            if(p_First.position.y < m_BottomRight.position.y)
            {
                Vector3 p_NewPost = p_Last.position;
                p_NewPost.y += m_BackDist;
                p_First.position = p_NewPost;
            }

            // Kích boss
            if (m_GameController.m_BossState == 3)
            {
                return;
            }

            // Kích hoạt sức đẩy lift
            float p_LiftDist = Time.deltaTime * m_LiftSpeed;
            Vector3 p_LiftPost = m_Lift.position;
            // Rises from the last target, held below the camera target by its offset: the body only
            // reaches it at the next physics step, and frames can come faster than those.
            p_LiftPost.y = m_CameraPost.y - m_CameraOffset + p_LiftDist;
            // MovePosition moves the lift as a physics body so objects on it ride along.
            m_Lift.GetComponent<Rigidbody2D>().MovePosition(p_LiftPost);

            // Di chuyển camera theo tầng lift 
            m_CameraPost.y = p_LiftPost.y;
            m_CameraPost.y += m_CameraOffset;
        }
    }
}
