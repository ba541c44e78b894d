/*
 * Receives trigger-stay calls for its collider but acts on none of them.
 */
using UnityEngine;

public class SwordCollisionHandler : MonoBehaviour {

    void OnTriggerStay(Collider col)
    {

	}
}
