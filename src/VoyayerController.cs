/*
 * Scrolls a row of land segments endlessly in a direction picked at random, and turns the m_Motors
 * transforms to match. Start lays the segments out left to right, overlapped slightly at 98% of
 * the first segment's rendered width, and records the first and last x as recycle limits. On each
 * physics step every segment moves by MovePosition. When the leading segment passes its limit by
 * one spacing, it jumps to the far end of the row.
 */
using UnityEngine;

public class VoyayerController : MonoBehaviour
{
    public GameObject[] m_Lands;
    private float landWidth;
    
    public float m_LoopSpeed;

    private float m_FirstPost;
    private float m_LastPost;
    
    private int m_LoopDirect;

    // Điều khiển thanh nối các bánh xe
    public float m_MotorSpeed;
    public Transform[] m_Motors;
    private float m_Angle;

    // Use this for initialization
    void Start ()
    {
        // Random.Range(0, 2) returns 0 or 1, so the two directions are equally likely.
        m_LoopDirect = (Random.Range(0, 2) == 0) ? -1 : 1;

        landWidth = m_Lands[0].GetComponent<Renderer>().bounds.size.x;

        if (m_LoopDirect == 1)
        {
            // Di chuyển phương tiện trở về sát phía bên trái
            Vector3 p_NewPost = m_Lands[0].transform.position;
            // For rightward scrolling the row starts 90% of a width further left; for example,
            // width 10 shifts the first segment 9 units, and the loop below places the others
            // after it.
            p_NewPost.x -= landWidth * 0.9f;
            m_Lands[0].transform.position = p_NewPost;
        }

        // Sets the spacing to 98% of the width, so neighbours overlap; for example, 10 becomes
        // 9.8. The recycle code reuses this spacing.
        landWidth *= 0.98f;

        for(int i = 1; i < m_Lands.Length; i++)
        {
            Vector3 p_NewPost = m_Lands[i].transform.position;
            p_NewPost.x = m_Lands[i-1].transform.position.x + landWidth;
            m_Lands[i].transform.position = p_NewPost;
        }

        m_FirstPost = m_Lands[0].transform.position.x;
        m_LastPost = m_Lands[m_Lands.Length - 1].transform.position.x;
    }

	void FixedUpdate ()
    {
        float p_Dist = m_LoopDirect * Time.deltaTime * m_LoopSpeed;
        for (int i = 0; i < m_Lands.Length; i++)
        {
            Vector3 p_NewPost = m_Lands[i].transform.position;
            p_NewPost.x += p_Dist;
            // MovePosition applies at the physics step, so the positions read below are those from
            // before this move.
            m_Lands[i].GetComponent<Rigidbody2D>().MovePosition(p_NewPost);
        }

        Transform p_First = m_Lands[0].transform;
        Transform p_Last = m_Lands[0].transform;
        for (int i = 1; i < m_Lands.Length; i++)
        {
            if(p_First.position.x > m_Lands[i].transform.position.x)
            {
                p_First = m_Lands[i].transform;
            }

            if(p_Last.position.x < m_Lands[i].transform.position.x)
            {
                p_Last = m_Lands[i].transform;
            }
        }

        // Quay đầu di chuyển vật thể
        if(m_LoopDirect == -1)
        {
            // Leftward: once the leftmost segment is a full spacing past its starting x, it jumps
            // to one spacing right of the rightmost.
            if (p_First.position.x < m_FirstPost - landWidth)
            {
                Vector3 p_NewPost = p_First.position;
                p_NewPost.x = p_Last.position.x + landWidth;
                p_First.position = p_NewPost;
            }
        }
        else if(m_LoopDirect == 1)
        {
            // Rightward mirror: the rightmost segment jumps to one spacing left of the leftmost
            // once it passes its starting x by a spacing.
            if (p_Last.position.x > m_LastPost + landWidth)
            {
                Vector3 p_NewPost = p_Last.position;
                p_NewPost.x = p_First.position.x - landWidth;
                p_Last.position = p_NewPost;
            }
        }

        // Tạo góc quay cho bánh xe
        m_Angle -= m_LoopDirect * m_MotorSpeed * 60 * Time.deltaTime;

        // Keeps the angle within -360 to 360 so it cannot grow without bound.
        while (m_Angle > 360)
        {
            m_Angle -= 360;
        }
        while (m_Angle < -360)
        {
            m_Angle += 360;
        }

        for (int i = 0; i < m_Motors.Length; i++)
        {
            // All motors share one angle, so they turn in step.
            m_Motors[i].rotation = Quaternion.Euler(0, 0, m_Angle);
        }
    }
}
