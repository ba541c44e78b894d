// Stand-ins for the minimap package's item (bl_MiniMapItem) and the Bezier curve package
// (BezierCurve): the item's icon goes with DestroyItem; the curve is computed for real from the
// control points the host gives.
using UnityEngine;

public class bl_MiniMapItem : MonoBehaviour
{
	public void DestroyItem(bool inmediate)
	{
		Destroy(this);
	}
}

public class BezierCurve : MonoBehaviour
{
	/// <summary>Host: the control points in world space.</summary>
	public Vector3[] points;

	public Vector3 GetPointAt(float t)
	{
		Vector3[] p = (Vector3[])points.Clone();
		for (int n = p.Length - 1; n > 0; n--)
			for (int i = 0; i < n; i++) p[i] = p[i] + (p[i + 1] - p[i]) * t;
		return p[0];
	}

	public float length
	{
		get
		{
			float sum = 0;
			for (int i = 1; i <= 100; i++) sum += Vector3.Distance(GetPointAt((i - 1) / 100f), GetPointAt(i / 100f));
			return sum;
		}
	}
}
