/*
 * Fires one projectile from the nozzle per Space press, but only while the attached Animation is
 * not playing, so the clip's length acts as the wait between shots.
 */
using UnityEngine;

public class TankWeaponController : MonoBehaviour
{

    public TankProjectile ProjectilePrefab;
    public Transform Nozzle;
    private Animation _animation;

    void Awake()
    {
        _animation = GetComponent<Animation>();
    }

    // Update is called once per frame
    void Update()
    {
        if (!_animation.isPlaying && Input.GetKeyDown(KeyCode.Space))
        {
            _animation.Play();
            Instantiate(ProjectilePrefab, Nozzle.position, Nozzle.rotation);
        }
    }

}
