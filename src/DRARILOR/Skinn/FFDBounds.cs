/*
 * Turns a Unity Bounds into eight named corners and builds evenly spaced point lattices over that
 * box. The Bounds constructor sets the corners, and ToList, Size and ToArray each build an
 * FFDBounds from the bounds they are given, then read its corners. ToArray stacks horizontal
 * layers that XYLattice fills by interpolating between corners with PercentagePoint. GetBounds and
 * GetBoundsRoughly go the other way and fit an axis-aligned box around a point array.
 */
using System.Collections.Generic;
using UnityEngine;

namespace DRARILOR.Skinn
{
	public class FFDBounds 
	{
		/// <summary>
		/// a1–a4 are the top-face corners (y = center.y + extents.y): a1 (+x,+z), a2 (+x,−z), a3
		/// (−x,−z) and a4 (−x,+z). The parameterless constructor leaves all eight at zero.
		/// </summary>
		public Vector3 a1;
		public Vector3 a2;
		public Vector3 a3;
		public Vector3 a4;
		/// <summary>
		/// b1–b4 are the bottom-face corners, each the mirror of the same-numbered a corner through
		/// the center: b1 = center − extents, b2 (−x,+z), b3 (+x,+z), b4 (+x,−z).
		/// </summary>
		public Vector3 b1;
		public Vector3 b2;
		public Vector3 b3;
		public Vector3 b4;

        public FFDBounds()
        {
            this.a1 = Vector3.zero;
            this.a2 = Vector3.zero;
            this.a3 = Vector3.zero;
            this.a4 = Vector3.zero;
            this.b1 = Vector3.zero;
            this.b2 = Vector3.zero;
            this.b3 = Vector3.zero;
            this.b4 = Vector3.zero;
        }

		public FFDBounds( Bounds bounds )
		{
			Vector3 c = bounds.center;
			Vector3 e = bounds.extents;
			this.a1 = c + e;
			// Each corner starts from extents (or −extents for the b corners), flips the sign of x
			// and/or z, then adds the center; for center 0 and extents (1,2,3), a4 = (−1,2,3) and
			// b3 = (1,−2,3).
			this.a4 = e;
			this.a4.x *= -1;
			this.a4 = c + this.a4;
			this.a3 = e;
			this.a3.x *= -1;
			this.a3.z *= -1;
			this.a3 = c + this.a3;
			this.a2 = e;
			this.a2.z *= -1;
			this.a2 = c + this.a2;
			this.b1 = c - e;
			this.b4 = -e;
			this.b4.x *= -1;
			this.b4 = c + this.b4;
			this.b3 = -e;
			this.b3.x *= -1;
			this.b3.z *= -1;
			this.b3 = c + this.b3;
			this.b2 = -e;
			this.b2.z *= -1;
			this.b2 = c + this.b2;
		}
		public static List<Vector3> ToList( FFDBounds b )
		{
			// Order is a1–a4 then b1–b4, the same order as the fields.
			List<Vector3> cornerPoints = new List<Vector3>(8)
			{
				b.a1,
				b.a2,
				b.a3,
				b.a4,
				b.b1,
				b.b2,
				b.b3,
				b.b4
			};
			return cornerPoints;
		}

		public static List<Vector3> ToList( Bounds bounds )
		{
			FFDBounds b = new FFDBounds( bounds );
			return ToList( b );
		}
		
		/// <summary>
		/// Returns the size of one cell when the box is split into x, y and z parts. a1→a4 spans
		/// the full width, a1→b3 the full height and a1→a2 the full depth, and PercentagePoint at
		/// step 1 of n gives one n-th of each. With extents (1,2,3) and x = 2, size.x = 2/2 = 1;
		/// with the defaults the result equals bounds.size.
		/// </summary>
		public static Vector3 Size(Bounds bounds, int x = 1, int y = 1, int z = 1)
		{
			FFDBounds b = new FFDBounds( bounds );
            Vector3 size = Vector3.zero;
            size.x = Vector3.Distance( PercentagePoint( b.a1, b.a4, 1, x ), b.a1 );
            size.y = Vector3.Distance( PercentagePoint( b.a1, b.b3, 1, y ), b.a1 );
            size.z = Vector3.Distance( PercentagePoint( b.a1, b.a2, 1, z ), b.a1 );
            return size;
		}

		/// <summary>
		/// This is the sum of width, height and depth, not a volume; extents (1,2,3) give 2 + 4 + 6
		/// = 12.
		/// </summary>
		public static float GetSize(Bounds bounds)
		{
			Vector3 size = Size(bounds,1,1,1);
			return (size.x + size.y + size.z);
		}

		/// <summary>
		/// Generates an array of points
		/// For the Z, A1 is nearest
		/// For the X, A4 is nearest
		/// For the Y, B2 is the lowest point
		/// </summary>
		public static Vector3[] ToArray( Bounds bounds, int x, int y, int z)
		{
			FFDBounds b = new FFDBounds( bounds );
			List<Vector3> points = new List<Vector3>(0);
			// Layers come out in this order: the top face first (yPos left NaN keeps the a
			// corners' own y), then the interior layers from just above the bottom upward, then
			// the bottom face. That gives y+1 layers for y ≥ 1 and two layers otherwise.
			points = XYLattice( b, points, x, y, z);
			for ( int i = 1; i < y ; i++ )
			{
				// Layer i sits at height b2.y + (a1.y − b2.y)·i/y; only the y of the interpolated
				// point is used.
				points = XYLattice( b, points, x, y, z, PercentagePoint( b.b2, b.a1, i, y ).y);

			}
			points = XYLattice( b, points, x, y, z, b.b2.y);
			return points.ToArray();
		}

		public static List<Vector3> XYLattice( FFDBounds fb, List<Vector3> points, int x, int y, int z, float yPos = float.NaN)
		{
			// Counts are clamped to 1–100, which also keeps them from being zero as divisors in
			// PercentagePoint; y is clamped but not otherwise used here.
			x = Mathf.Clamp(x,1,100);
			y = Mathf.Clamp(y,1,100);
			z = Mathf.Clamp(z,1,100);
			Vector3 a1 = fb.a1;
			Vector3 a2 = fb.a2;
			Vector3 a3 = fb.a3;
			Vector3 a4 = fb.a4;
            // A NaN yPos keeps the corners' own top-face height; any other value moves all four
            // corners to that height.
            if (!float.IsNaN(yPos))
            {
                a1.y = yPos;
                a2.y = yPos;
                a3.y = yPos;
                a4.y = yPos;
            }
			// Each layer holds (x+1)·(z+1) points. The a1–a2 row comes first, then rows from the
			// a4–a3 edge (X = 0) stepping toward a1–a2 but stopping one step short, since that row
			// was already added. In every row the two end points come before its z−1 interior
			// points; for x = 1 and z = 1 the order is a1, a2, a4, a3.
			points.Add( a1 );
			points.Add( a2 );
			for ( int i = 1; i < z; i++ )
			{
				points.Add( PercentagePoint( a1, a2, i, z ));
			}
			for ( int X = 0; X < x; X++ )
			{
				Vector3 n1 = PercentagePoint( a4, a1, X, x );
				points.Add( n1 );
				Vector3 n2 = PercentagePoint( a3, a2, X, x );
				points.Add( n2 );
				for ( int i = 1; i < z; i++ )
				{
					points.Add( PercentagePoint( n1, n2, i, z ));
				}
			} 
			return points;
		}

		public static Vector3 PercentagePoint( Vector3 startPoint, Vector3 endPoint, int point, int totalCount)
		{
			// Interpolates linearly by the fraction point/totalCount, one component at a time;
			// start 0, end 10, point 3 and totalCount 4 give 7.5. A point above totalCount
			// extrapolates past the end.
			float x = startPoint.x + (((endPoint.x - startPoint.x) / totalCount) * point);
			float y = startPoint.y + (((endPoint.y - startPoint.y) / totalCount) * point);
			float z = startPoint.z + (((endPoint.z - startPoint.z) / totalCount) * point);
			return new Vector3(x,y,z);
		}

		public static Bounds GetBounds(Vector3[] points, Transform m_transfrom=null)
		{
			// An empty array gives a zero-size box at the origin instead of the infinite values
			// the min/max loop would leave.
			if ( points.Length < 1)
			{
				return new Bounds(Vector3.zero, Vector3.zero);
			}
			float minX = Mathf.Infinity;
			float maxX = -Mathf.Infinity;
			
			float minY = Mathf.Infinity;
            float maxY = -Mathf.Infinity;
            
			float minZ = Mathf.Infinity;
            float maxZ = -Mathf.Infinity;
			
			for (int i = 0; i < points.Length; i++)
			{
				Vector3 v = Vector3.zero;
				// When a transform is given, points are treated as local to it and measured in
				// world space via TransformPoint; Unity's object check makes a destroyed transform
				// count as absent.
				if ( m_transfrom )
				{
					v = m_transfrom.TransformPoint( points[i] );
				}
				else
				{
					v = points[i];
				}
				if (v.x < minX) minX = v.x;
				if (v.x > maxX) maxX = v.x;
				if (v.y < minY) minY = v.y;
				if (v.y > maxY) maxY = v.y;
				if (v.z < minZ) minZ = v.z;
				if (v.z > maxZ) maxZ = v.z;
			}

			float width = maxX - minX;
            float height = maxY - minY;
			float depth = maxZ - minZ;
			// The center is the midpoint of each min/max pair and the size is the full span,
			// matching the Bounds(center, size) constructor.
			Vector3 center = new Vector3(minX + width / 2f, minY + height / 2f, minZ + depth / 2f);
			return new Bounds(center, new Vector3(width, height, depth));
		}

        /// <summary>
        /// Runs the same min/max computation as GetBounds over every point.
        /// </summary>
        public static Bounds GetBoundsRoughly(Vector3[] points, Transform m_transfrom=null)
        {
            if ( points.Length < 1)
            {
                return new Bounds(Vector3.zero, Vector3.zero);
            }
            float minX = Mathf.Infinity;
            float maxX = -Mathf.Infinity;

            float minY = Mathf.Infinity;
            float maxY = -Mathf.Infinity;

            float minZ = Mathf.Infinity;
            float maxZ = -Mathf.Infinity;

            for (int i = 0; i < points.Length; i++)
            {
                Vector3 v = Vector3.zero;
                if ( m_transfrom )
                {
                    v = m_transfrom.TransformPoint( points[i] );
                }
                else
                {
                    v = points[i];
                }
                if (v.x < minX) minX = v.x;
                if (v.x > maxX) maxX = v.x;
                if (v.y < minY) minY = v.y;
                if (v.y > maxY) maxY = v.y;
                if (v.z < minZ) minZ = v.z;
                if (v.z > maxZ) maxZ = v.z;
            }

            float width = maxX - minX;
            float height = maxY - minY;
            float depth = maxZ - minZ;
            Vector3 center = new Vector3(minX + width / 2f, minY + height / 2f, minZ + depth / 2f);
            return new Bounds(center, new Vector3(width, height, depth));
        }
    }
}
