/*
 * Destroys the assigned DestroyMe object and this object whenever any 2D trigger contact begins.
 */
using UnityEngine;

public class DestroyTrigger : MonoBehaviour
{
    public GameObject DestroyMe;

    public void OnTriggerEnter2D(Collider2D other)
    {
        Destroy(DestroyMe);
        Destroy(this.gameObject);
    }
}
