/*
 * Moves the projectile forward at Speed units per second and destroys it Lifetime seconds after
 * Start.
 */
using UnityEngine;

public class TankProjectile : MonoBehaviour
{

    public float Speed;
    public float Lifetime;

    void Start()
    {
        Invoke("DestroySelf", Lifetime);
    }

    void DestroySelf()
    {
        Object.Destroy(gameObject);
    }

    // Update is called once per frame
    void Update()
    {
        transform.position += transform.forward * Speed * Time.deltaTime;
    }

}
