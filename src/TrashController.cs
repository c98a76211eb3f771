/*
 * Destroys children of this object once they leave the area around the main camera's LeftWall and
 * RightWall markers by more than a margin. Start must find both walls under the camera before
 * Update runs. Update checks each child's x against the two walls and its y against the left
 * wall's height above and the right wall's height below.
 */
using UnityEngine;

public class TrashController : MonoBehaviour
{
    private Transform m_RightWall;
    private Transform m_LeftWall;

    private float m_Margin;

	void Start ()
    {
        m_RightWall = Camera.main.transform.Find("RightWall");
        m_LeftWall = Camera.main.transform.Find("LeftWall");

        // The margin is 2% of the wall gap; for example, walls 20 units apart give 0.4.
        m_Margin = (m_RightWall.position.x - m_LeftWall.position.x) * 0.02f;
    }
	
	
	void Update ()
    {
        if(transform.childCount > 0)
        {
            // Destroy takes effect only after the frame, so each index still refers to the same
            // child for the rest of the loop.
            for(int i = transform.childCount - 1; i >= 0 ; i--)
            {
                if(transform.GetChild(i).position.x < m_LeftWall.position.x - m_Margin)
                {
                    Destroy(transform.GetChild(i).gameObject);
                }
                else if (transform.GetChild(i).position.x > m_RightWall.position.x + m_Margin)
                {
                    Destroy(transform.GetChild(i).gameObject);
                }
                else if (transform.GetChild(i).position.y > m_LeftWall.position.y + m_Margin)
                {
                    Destroy(transform.GetChild(i).gameObject);
                }
                else if (transform.GetChild(i).position.y < m_RightWall.position.y - m_Margin)
                {
                    Destroy(transform.GetChild(i).gameObject);
                }
            }
        }
    }
}
