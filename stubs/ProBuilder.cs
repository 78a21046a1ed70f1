// Stand-in for ProBuilder, not the library: a cube's vertices, their shared groups and their colours.
// No mesh is built and nothing renders.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace ProBuilder2.Common {
	public class pb_IntArray {
		public int[] array;
	}

	public class pb_Object : MonoBehaviour {
		// Each group holds the indices of the vertices that share one position.
		public pb_IntArray[] sharedIndices;
		public Color[] colors;
		public void SetColors (Color[] colors) {
			this.colors = colors;
		}
		// There is no renderer to hand the colours on to.
		public void Refresh () {
		}
	}

	public static class pb_ShapeGenerator {
		// A cube of that size about its centre: 6 faces of 4 vertices each, all white.
		public static pb_Object CubeGenerator (Vector3 size) {
			List<Vector3> vertices = new List<Vector3> ();
			for (int face = 0; face < 6; face++) {
				for (int corner = 0; corner < 4; corner++) {
					float[] p = new float[3];
					p[face / 2] = face % 2 - 0.5f;
					p[(face / 2 + 1) % 3] = corner / 2 - 0.5f;
					p[(face / 2 + 2) % 3] = corner % 2 - 0.5f;
					vertices.Add (new Vector3 (p[0] * size.x, p[1] * size.y, p[2] * size.z));
				}
			}
			pb_Object pb = new GameObject ("Cube").AddComponent<pb_Object> ();
			pb.sharedIndices = Enumerable.Range (0, 24).GroupBy (i => (vertices[i].x, vertices[i].y, vertices[i].z))
				.Select (g => new pb_IntArray { array = g.ToArray () }).ToArray ();
			pb.colors = Enumerable.Repeat (new Color (1, 1, 1, 1), 24).ToArray ();
			return pb;
		}
	}
}
