/*
 * Wraps a trail effect behind a static Instance so other scripts can switch its emission on and
 * off; emission starts off in Start.
 */
using UnityEngine;

public class TrailObj : MonoBehaviour {

    public static TrailObj Instance;

    public PigeonCoopToolkit.Effects.Trails.Trail trail;

    void Start()
    {
        Instance = this;

        trail = GetComponent<PigeonCoopToolkit.Effects.Trails.Trail>();
        trail.Emit = false;
    }


    public void DeactiveTrail()
    {
        trail.Emit = false;
    }


    public void ActiveTrail()
    {
        trail.Emit = true;
    }
   


}
