/*
 * Spins this object around its x axis from a random starting angle, and on each physics step moves
 * m_Hand to m_Arm's world position.
 */
using UnityEngine;

public class RotateZAnimation : MonoBehaviour
{
    public Transform m_Hand;
    public Transform m_Arm;

    private float m_Angle;
    
    public float m_Speed;
    public int m_Direct = 1;
    public bool m_Enable = true;

    private void Start()
    {
        m_Angle = Random.Range(-360, 360);
    }
    private void FixedUpdate()
    {
        // A missing or destroyed m_Hand stops both the rotation and the hand tracking.
        if (!m_Enable || m_Hand == null)
        {
            return;
        }

        m_Angle -= m_Direct * m_Speed * 60 * Time.deltaTime;

        while (m_Angle > 360)
        {
            m_Angle -= 360;
        }
        while (m_Angle < -360)
        {
            m_Angle += 360;
        }

        // Rotates about x here, but the angle update and wrapping match the z-axis rotator.
        transform.rotation = Quaternion.Euler(m_Angle, 0, 0);
        m_Hand.position = m_Arm.position;
    }
}
