using UnityEngine;

/// <summary>
/// Holds the game's state for the stage scripts; what drives it is not in this project, so in a
/// scene these are set as inspector values are.
/// </summary>
public class GameController : MonoBehaviour
{
    // 2 while the stage plays.
    public int gameState;
    // 2 becomes 3 on the next physics step, which stops the lift.
    public int m_BossState;

    // Set when the stage switch trigger is entered, with that trigger's position.
    public bool m_StageState;
    public Vector3 m_StageTrash;
}
