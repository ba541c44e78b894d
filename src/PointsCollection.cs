/*
 * Holds one objective's ordered Points and the static state shared with PointCollision. Awake
 * clears Index and Brake and stores the level name; Start makes Points[0] current.
 */
using UnityEngine;
using System;

public class PointsCollection : MonoBehaviour {

    public GameObject[] Points;
    public static int Index;
    public static GameObject Object=null;
    public static bool Brake;
    

    void Awake()
    {
        PlayerPrefs.SetString("RestartLevelName", Application.loadedLevelName);
        Brake = false;
        Index = 0;
    }
    void Start()
    {
        Object = Points[0];
        
    }
    void OnTriggerEnter(Collider col)
    {
        print(col.gameObject.name);
    }
    void OnCollisionEnter(Collision col)
    {
        print(col.gameObject.name);
    }
}
