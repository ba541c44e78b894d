// Stand-in for the PigeonCoopToolkit trail effects: a trail keeps the points it lays while it
// emits; nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

namespace PigeonCoopToolkit.Effects.Trails
{
	public class TrailRenderer_Base : MonoBehaviour
	{
		public bool Emit = true;
		/// <summary>Host: the points laid so far.</summary>
		public List<Vector3> Points = new List<Vector3>();

		void Update()
		{
			if (Emit) Points.Add(transform.position);
		}

		public void Translate(Vector3 t)
		{
			for (int i = 0; i < Points.Count; i++) Points[i] += t;
		}
	}

	public class Trail : TrailRenderer_Base { }
	public class SmokeTrail : TrailRenderer_Base { }
}
