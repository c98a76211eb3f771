/*
 * Destroys the whole game object of anything that enters this trigger.
 */
using UnityEngine;

public class StageCleanController : MonoBehaviour
{
    void Start()
    {
	}

    private void OnTriggerEnter2D(Collider2D other)
    {
        Destroy(other.gameObject);
    }
}
