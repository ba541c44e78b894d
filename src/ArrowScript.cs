/*
 * Moves an arrow along its local forward axis at speed units per second. On touching a
 * Player-tagged collider it damages that player and destroys itself, and it keeps flying through
 * anything else.
 */
using UnityEngine;

public class ArrowScript : MonoBehaviour
{
    public float speed;

    void Update()
    {
        transform.Translate(Vector3.forward * speed * Time.deltaTime);
    }
    private void OnTriggerEnter(Collider c)
    {
        if (c.gameObject.tag == "Player")
        {
            c.GetComponent<PlayerHealth>().DamagePlayer();
            Destroy(gameObject);
        }
    }
}
