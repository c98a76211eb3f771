using UnityEngine;

/// <summary>
/// Held by the menu's WelcomeController, which calls nothing on it.
/// </summary>
public class LevelController : MonoBehaviour
{
}
