/*
 * Spins this object around the z axis once per physics step, starting from a random whole-degree
 * angle between -360 and 359.
 */
using UnityEngine;

public class RotateAnimation : MonoBehaviour
{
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
        if(!m_Enable)
        {
            return;
        }

        // The factor 60 makes m_Speed degrees per step at 60 steps per second; for example, speed
        // 2 gives 120 degrees per second, decreasing the angle when m_Direct is 1.
        m_Angle -= m_Direct * m_Speed * 60 * Time.deltaTime;

        while (m_Angle > 360)
        {
            m_Angle -= 360;
        }
        while (m_Angle < -360)
        {
            m_Angle += 360;
        }

        transform.rotation = Quaternion.Euler(0, 0, m_Angle);
    }
}
