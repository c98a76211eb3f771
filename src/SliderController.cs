/*
 * Moves m_Slider back and forth along x between the m_Left and m_Right markers. It reverses
 * m_Direct when the next step would pass an edge.
 */
using UnityEngine;

public class SliderController : MonoBehaviour
{
    public float m_Speed;
    public Transform m_Right;
    public Transform m_Left;
    public Transform m_Slider;
    public int m_Direct = 1;
    
    private void FixedUpdate()
    {
        float dist = m_Speed * Time.deltaTime;

        // The flip happens only while moving toward that edge, and the reversed step still applies
        // this frame; for example, at the right edge with dist 0.1 the slider moves 0.1 left.
        if (m_Slider.position.x + dist > m_Right.position.x && m_Direct == 1)
        {
            m_Direct = -1;
        }
        else if (m_Slider.position.x - dist < m_Left.position.x && m_Direct == -1)
        {
            m_Direct = 1;
        }

        Vector3 p_Post = m_Slider.position;
        p_Post.x += m_Direct * dist;
        // MovePosition applies at the physics step through the Rigidbody2D rather than setting the
        // transform directly.
        m_Slider.GetComponent<Rigidbody2D>().MovePosition(p_Post);
    }
}
