/*
 * Builds a unit cube with ProBuilder and gives every vertex index in each sharedIndices group one
 * fully saturated colour, with hues spread evenly round the wheel, then writes the colours back
 * and refreshes the mesh.
 */
using UnityEngine;
using ProBuilder2.Common;

namespace ProBuilder2.Examples
{
	/**
	 *	Assigns all colors of all vertices in the object to a different hue.
	 */
	public class HueCube : MonoBehaviour {

		pb_Object pb;

		void Start()
		{
			pb = pb_ShapeGenerator.CubeGenerator(Vector3.one);

			int num_unique = pb.sharedIndices.Length;
			Color[] uniqueColors = new Color[num_unique];

			for(int i = 0; i < num_unique; i++)
				uniqueColors[i] = HSVtoRGB((float)i/num_unique*360f, 1f, 1f);

			Color[] colors = pb.colors;
			for(int i = 0; i < pb.sharedIndices.Length; i++)
				foreach(int n in pb.sharedIndices[i].array)
					colors[n] = uniqueColors[i];

			pb.SetColors(colors);
			pb.Refresh();
		}

		/**
		 *	Converts HSV values to RGB.
		 */
		private static Color HSVtoRGB(float h, float s, float v)
		{ 
			if(s == 0) return new Color(v,v,v,1f);

			h /= 60f;

			float r, g, b;					
			int i = (int)Mathf.Floor(h);
			float f = h - i;
			float p = v * (1 - s);
			float q = v * (1 - s * f);
			float t = v * (1 - s * (1-f));
			
			// h/60 picks one of six sectors, default taking sector 5; for h=90, i=1 and f=0.5 give
			// q=0.5 and the colour (0.5, 1, 0).
			switch ( i ) 
			 { 
				case 0: r = v; g = t; b = p; break; 
				case 1: r = q; g = v; b = p; break; 
				case 2: r = p; g = v; b = t; break; 
				case 3: r = p; g = q; b = v; break; 
				case 4: r = t; g = p; b = v; break; 
				default: r = v; g = p; b = q; break; 
			 } 

			return new Color(r,g,b,1f);
		}
	}
}
