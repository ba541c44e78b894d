/*
 * Each physics step, pushes the object along its forward axis by Speed and scrolls the trail
 * material's texture horizontally by TrailSpeed. Speed applies per fixed step, not per second.
 */
using UnityEngine;

public class TankAlwaysForward : MonoBehaviour
{

    public Material TrailMaterial;
    public float Speed;
    public float TrailSpeed;
    private void FixedUpdate()
    {
        transform.position += transform.forward * Speed;

        TrailMaterial.mainTextureOffset = new Vector2(TrailMaterial.mainTextureOffset.x + TrailSpeed, TrailMaterial.mainTextureOffset.y);
    }

}
