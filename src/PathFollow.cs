/*
 * Moves an object in a loop through the child transforms of PathFolder, advancing to the next
 * point when within reachDist and drawing each point as a gizmo.
 */
using UnityEngine;

public class PathFollow : MonoBehaviour
{
	public Transform PathFolder;
	public	bool SlerpMovement;
	public	bool LookAtMovement;
	public	bool Movement ;
	public	float speed =5.0f;
	Transform[] path ;
	public	float reachDist = 1.0f;
	public	int currentPoint = 1;


	void Awake ()
	{
		if(PathFolder!=null)
		{
		// GetComponentsInChildren includes PathFolder itself at index 0, so waypoints start at 1;
		// with three child points, currentPoint cycles 1, 2, 3, 1.
		path 			= PathFolder.GetComponentsInChildren<Transform> ();
		currentPoint 	= 1;
		}
		else
		{
			PathFolder = null;
		}
		if(Movement == false)
		{
				GetComponentInChildren <Animation> ().CrossFade ("unarmed_idle");
		}



	}

	void Update ()
	{
		if(PathFolder !=null && Movement==true)
		{

		float distance = Vector3.Distance(path[currentPoint].transform.position , transform.position);
		transform.position = Vector3.MoveTowards(transform.position , path[currentPoint].transform.position , Time.deltaTime * speed);
				if (LookAtMovement)
				{
					transform.LookAt (path [currentPoint].transform.position);
				}
				else
				{
					Vector3 relativePos = path[currentPoint].transform.position - transform.position ;
					Quaternion rotation = Quaternion.LookRotation (relativePos);
					// The Slerp fraction grows with speed; at speed 5 and 60 fps it covers about a
					// twelfth of the remaining angle per frame.
					transform.rotation = Quaternion.Slerp(transform.rotation , rotation , speed*Time.deltaTime);
				}
				if (GetComponentInChildren <Animation>() != null )
				{
						GetComponentInChildren <Animation> ().CrossFade ("unarmed_walk_forward_inPlace");
				}
			



		if(distance <= reachDist) {
				currentPoint++;
			}

			if(currentPoint >= path.Length) {
				currentPoint = 1;
			}

		}

	}

	void OnDrawGizmos()
	{
		if(path != null)
		{
			for(int i = 1; i < path.Length; i++) {
				if(path[i] != null) {
					Gizmos.DrawSphere(path[i].position , reachDist);
				}
			}

		}
	}
}
