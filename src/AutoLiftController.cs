/*
 * Disables the BoxCollider2D on whatever enters this object's trigger.
 */
using UnityEngine;

public class AutoLiftController : MonoBehaviour
{
    void Start()
    {
	}

    private void OnTriggerEnter2D(Collider2D other)
    {
        other.GetComponent<BoxCollider2D>().enabled = false;
    }
}
