using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Ear-clipping triangulator for a simple polygon, using x and y only.
/// </summary>
public class PS2DTriangulator 
{
	private List<Vector3> m_points = new List<Vector3>();

	public PS2DTriangulator( List<Vector3> points ) 
	{
		// Copies the list, so later changes to the caller's list do not affect the result.
		m_points = new List<Vector3>( points );
	}

	public int[] Triangulate() 
	{
		List<int> indices = new List<int>(); // 申請一個新的整數索引列表 

		int n = m_points.Count; // n求出有幾個點 
		// Fewer than three points cannot form a triangle, so the result is empty.
		if (n < 3) // 如果點數小於3個 
		{
			return indices.ToArray(); // 返回空的整數舉陣 
		}

		int[] V = new int[n]; // 申請一個有n個空格的舉陣 
		// The index order is made counterclockwise so Snip can use one sign test; a zero-area
		// polygon takes the reversed branch.
		if (Area() > 0) 
		{ // 如果目前面積>0 ，也就是逆時針，正是關係 
			for (int v = 0; v < n; v++) 
			{ // v從0跑到點數-1 
				V[v] = v; // 把所有的V[v]都設為v 
			}
		}
		else 
		{ // 如果面積<0 ， 也就是順時針，負是關係 
			for (int v = 0; v < n; v++) 
			{ // v從0跑到點數-1 
				V[v] = (n - 1) - v; // 把對應V[v]的順序反過來 
			}
		}

		int nv = n; // nv等於n 
		// Tries left before giving up; it is reset after every cut, so a polygon with no valid ear
		// stops after 2 * nv tries and returns the triangles found so far.
		int count = 2 * nv; // count等於{2 * nv} 
		for (int m = 0, v = nv - 1; nv > 2; ) 
		{ // 當nv>2時執行迴圈，m=0，v=nv-1 
			if ((count--) <= 0) // 嘗試次數用完，代表多邊形無法再剪，避免無限迴圈 
			{
				return indices.ToArray(); // 返回indices的陣列值。 
			}

			int u = v; // u=v 
			if (nv <= u) // 如果nv小於或等於u 
			{
				u = 0; // 則u等於0 
			}
			v = u + 1; // v=u+1 
			if (nv <= v) // 如果nv小於或等於v 
			{
				v = 0; // 則v等於0 
			}
			int w = v + 1; // w=v+1 
			if (nv <= w) // 如果nv小於或等於w 
			{
				w = 0; // 則w等於0 
			}

			// u, v and w are three neighbours in the remaining ring, wrapping to 0 at the end.
			if (Snip(u, v, w, nv, V)) // 把u，v，w，nv，V丟進Snip去，返回值為true或false。 
			{ // Snip會計算u、v、w是否為一個三角形。 
				int a = V[u]; // 記錄第幾個頂點 
				int b = V[v]; // 記錄第幾個頂點 
				int c = V[w]; // 記錄第幾個頂點 

				indices.Add(a); // 順序加入這三個端點開始畫
				indices.Add(b);
				indices.Add(c);

				m++; // m += 1

				int s = v; // s=v 
				// Removes the ear tip v by shifting the later entries left one place.
				for (int t = v + 1; t < nv; t++) 
				{ // 當s<t<nv時 
					V[s] = V[t]; // 所有V[s]都設為V[t] 
					s++; // s++ 
				}
				nv--; // nv--; 

				// A polygon of n points ends with n - 2 triangles, so a square gives 6 indices.
				count = 2 * nv; // count = 點數
			}
		}

		// Reversing the whole list flips each triangle's winding (a, b, c becomes c, b, a) as well
		// as the triangle order.
		indices.Reverse(); // 反轉index，已符合頂點的順時針或逆時針。 
		return indices.ToArray(); // 返回indices的陣列值。 
	}

	/// <summary>
	/// Shoelace formula. For the unit square (0,0), (1,0), (1,1), (0,1) the sum is 2, giving area
	/// 1.
	/// </summary>
	private float Area() // 用來確認面積正負值。 
	{
		int n = m_points.Count; // 取得點數。 
		float A = 0.0f; //  設面積為零。 
		for (int p = n - 1, q = 0; q < n; p = q++) 
		{ 
			Vector2 pPoint = m_points[p]; // 把List的 p arg丟進來。 
			Vector2 qPoint = m_points[q]; // 把List的 q arg丟進來。 
			A += pPoint.x * qPoint.y - qPoint.x * pPoint.y; // A = A + (p * q) - (q * p) 
		}
		return A * 0.5f; // 如果正值代表逆時針 
	}
	/// <summary>
	/// A corner is cut only if it is convex and no other remaining point lies in it.
	/// </summary>
	private bool Snip(int u, int v, int w, int n, int[] V) // 檢查u、v、w能否剪成一個三角形，由Triangulate呼叫 
	{		
		int p;
		Vector2 A = m_points[V[u]]; // 把u丟進來 
		Vector2 B = m_points[V[v]]; // 把v丟進來 
		Vector2 C = m_points[V[w]]; // 把w丟進來 

		// Rejects collinear corners (zero cross product) and reflex corners (negative cross
		// product).
		if (Mathf.Epsilon > (B.x - A.x) * (C.y - A.y) - (B.y - A.y) * (C.x - A.x)) 
		{ // 叉積不為正，代表三角形退化或為凹角。 
			return false; // 因為逆時針x值相乘必為正值。 
		}

		for (p = 0; p < n; p++) 
		{ // 如果p < n的話，呼叫InsideTriangle 
			if ((p != u) && (p != v) && (p != w)) 
			{
				Vector2 P = m_points[V[p]]; // 把p丟進來 
				if (InsideTriangle(A, B, C, P)) 
				{ // 檢查三角形內是否有點回傳值 
					return false; // 有點在裡面，不能剪 
				}
			}
		}
		return true; // 都OK的話 
	}
	/// <summary>
	/// Uses &gt;= 0, so a point on an edge or corner counts as inside and blocks the cut.
	/// </summary>
	private bool InsideTriangle(Vector2 A, Vector2 B, Vector2 C, Vector2 P) // 檢查點是否在三角形內 
	{
		float ax, ay, bx, by, cx, cy, apx, apy, bpx, bpy, cpx, cpy; 
		float cCROSSap, bCROSScp, aCROSSbp; // 計算C＊AP,B＊CP,A＊BP 
		
		// 分別算出三角形各邊的x,y座標差。 
		ax = C.x - B.x; ay = C.y - B.y; // 代表BC有多長？ 
		bx = A.x - C.x; by = A.y - C.y; // 代表AC有多長？ 
		cx = B.x - A.x; cy = B.y - A.y; // 代表AB有多長？ 

		//分別算出P與ABC是何種結構？ 
		apx = P.x - A.x; apy = P.y - A.y; 
		bpx = P.x - B.x; bpy = P.y - B.y;
		cpx = P.x - C.x; cpy = P.y - C.y;

		aCROSSbp = ax * bpy - ay * bpx; // BC跟P距離一不一樣？ 
		cCROSSap = cx * apy - cy * apx; // AB跟P距離一不一樣？
		bCROSScp = bx * cpy - by * cpx; // AC跟P距離一不一樣 
		
		//如果三個叉積皆不為負數，代表在裡面 
		return ((aCROSSbp >= 0.0f) && (bCROSScp >= 0.0f) && (cCROSSap >= 0.0f)); 
	}
}
