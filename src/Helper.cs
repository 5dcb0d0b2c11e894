/*
 * Static math and utility helpers: Bezier evaluation weighted by cached Pascal's-triangle rows, a
 * bounce curve, a quad mesh builder, word wrapping, open-range and line-circle tests, and a
 * coroutine that eases Time.timeScale. The Instance property lazily creates a GameObject named
 * Helper whose only job here is to host that coroutine, and isTimeScaleLerping lets only one ease
 * run at a time. pascal_triangles is shared static state, filled on demand by
 * populate_pascal_triangle, which apply_bezier_n calls before it reads the dictionary.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class helper : MonoBehaviour {

	private static helper mInstance = null;

	/// <summary>
	/// Unity's overloaded == treats a destroyed host as null, so the next access after a destroy
	/// creates a new one.
	/// </summary>
	public static helper Instance
	{
		get {
			if (mInstance == null) {
				GameObject singleton = new GameObject ("Helper");
				mInstance = singleton.AddComponent<helper> ();
			}
			return mInstance;
		}
	}

	#region Public Methods
	/// <summary>
	/// True only when rv lies strictly inside tolerance of zero, e.g. -0.05 with tolerance 0.1.
	/// </summary>
	public static bool float_comparison(float rv, float tolerance)
	{
		return Mathf.Abs(rv) < tolerance;
	}

	public static Dictionary<int, List<int>> pascal_triangles = new Dictionary<int, List<int>>();
	/// <summary>
	/// Caches rows 1 to i under their row number; key 0 is never added.
	/// </summary>
	public static void populate_pascal_triangle(int i)
	{
		for (int j=1; j <=i; j++) {
			if(!pascal_triangles.ContainsKey(j))
			{
				pascal_triangles.Add(j, get_pascal_triangle(j));
			}
		}
	}
    /// <summary>
    /// r = 0 gives f and r = 1 gives t; values outside 0..1 extrapolate.
    /// </summary>
    public static float interpolate(float f, float t, float r)
    {
        return f + (t - f) * r;
    }
	public static float applybounce(float ratio)
	{
		return applybounce(ratio, 1.69f);
	}
	/// <summary>
	/// Quadratic Bezier from 0 through control value percent to 1; ratio 0.5 with 1.69 gives
	/// 2*0.5*0.5*1.69 + 0.25 = 1.095, overshooting before it settles at 1 when ratio is 1.
	/// </summary>
	public static float applybounce(float ratio, float percent)
	{
        return 2 * (1 - ratio) * ratio * percent + ratio * ratio;
	}

	/// <summary>
	/// Sums C(n,j)(1-ratio)^(n-j) ratio^j times point j on each axis, with n = Count - 1; three
	/// points at ratio 0.5 get weights 0.25, 0.5 and 0.25. At least two points are needed, since
	/// one point looks up key 0 and throws.
	/// </summary>
	public static Vector2 apply_bezier_n(float ratio, List<Vector2> vectors)
	{
		populate_pascal_triangle(vectors.Count - 1);
		List<int> pascal_triangle = pascal_triangles[vectors.Count - 1];
		Vector2 vector = Vector2.zero;

		float vval = 0f;
		for(int j=0; j < pascal_triangle.Count; j++)
		{
			int ii = pascal_triangle.Count - 1 - j;
			vval += pascal_triangle[j] * Mathf.Pow(1 - ratio, ii) * Mathf.Pow(ratio, j) * vectors[j].x;
		}
		vector.x = vval;
		vval = 0f;
		for(int j=0; j < pascal_triangle.Count; j++)
		{
			int ii = pascal_triangle.Count - 1 - j;
			vval += pascal_triangle[j] * Mathf.Pow(1 - ratio, ii) * Mathf.Pow(ratio, j) * vectors[j].y;
		}
		vector.y = vval;
		return vector;
	}

	public static Vector3 apply_bezier_n(float ratio, List<Vector3> vectors)
	{
		populate_pascal_triangle(vectors.Count - 1);
		List<int> pascal_triangle = pascal_triangles[vectors.Count - 1];
		Vector3 vector = Vector3.zero;

		float vval = 0f;
		for(int j=0; j < pascal_triangle.Count; j++)
		{
			int ii = pascal_triangle.Count - 1 - j;
			vval += pascal_triangle[j] * Mathf.Pow(1 - ratio, ii) * Mathf.Pow(ratio, j) * vectors[j].x;
		}
		vector.x = vval;
		vval = 0f;
		for(int j=0; j < pascal_triangle.Count; j++)
		{
			int ii = pascal_triangle.Count - 1 - j;
			vval += pascal_triangle[j] * Mathf.Pow(1 - ratio, ii) * Mathf.Pow(ratio, j) * vectors[j].y;
		}
		vector.y = vval;

		vval=0f;
		for(int j=0; j < pascal_triangle.Count; j++)
		{
			int ii = pascal_triangle.Count - 1 - j;
			vval += pascal_triangle[j] * Mathf.Pow(1 - ratio, ii) * Mathf.Pow(ratio, j) * vectors[j].z;
		}
		vector.z = vval;
		return vector;
	}

	/// <summary>
	/// Builds row n from its first half and then mirrors it. For n = 4 the half is [4, 6]; n + 1 is
	/// odd, so the mirror skips the middle 6 and adds 4, then the closing 1, giving 1 4 6 4 1. For
	/// n = 3 the half [3] is mirrored in full, giving 1 3 3 1.
	/// </summary>
	public static List<int> get_pascal_triangle(int n)
	{
		int i;
		int iCoeff = 1;
		List<int> triangleList = new List<int>();
		triangleList.Add(1);
		List<int> halfTriangle = new List<int>();
		for (i = 1; i <= n/2; i++)
		{
			// Multiplying before dividing keeps every step exact, since C(n,i-1)*(n-i+1) equals
			// i*C(n,i); large n can overflow int.
			iCoeff *= (n - i + 1);
			iCoeff /= i;
			halfTriangle.Add(iCoeff);
			triangleList.Add(iCoeff);
		}
		if ((n+1) % 2 == 0)
		{
			for (int j = halfTriangle.Count - 1; j >= 0; j--)
			{
				triangleList.Add(halfTriangle[j]);
			}
		}
		else
		{
			for (int j = halfTriangle.Count - 2; j >= 0; j--)
			{
				triangleList.Add(halfTriangle[j]);
			}
		}
		triangleList.Add(1);
		return triangleList;
	}

	public static Mesh create_simple_quad(string name)
	{
		return create_simple_quad(name, 1);
	}

	/// <summary>
	/// A square of side 2*scale in the XZ plane, centred on the origin, with UVs spanning 0..1;
	/// both triangles wind clockwise when seen from +Y.
	/// </summary>
	public static Mesh create_simple_quad(string name, float scale)
	{
		Mesh mesh = new Mesh();
		mesh.name = name;
		
		Vector3[] vertices = new Vector3[]
		{
			new Vector3(scale, 0, scale),
			new Vector3(scale, 0, -scale),
			new Vector3(-scale, 0, scale),
			new Vector3(-scale, 0, -scale)
		};
		
		Vector2[] uv = new Vector2[]
		{
			new Vector2(1, 1),
			new Vector2(1, 0),
			new Vector2(0, 1),
			new Vector2(0, 0)
		};
		
		int[] triangles = new int[]
		{
			0, 1, 2, 2, 1, 3
		};
		
		mesh.vertices = vertices;
		mesh.uv = uv;
		mesh.triangles = triangles;

		return mesh;
	}
	/// <summary>
	/// Breaks at the last space at or before each probe point; the newline goes before that space,
	/// so each later line starts with it. With lineLength 10, "hello world again" gives "hello", "
	/// world" and " again". When no space lies within splitAt characters, the probe backs up and
	/// splitAt grows by one, so a long word yields a longer line.
	/// </summary>
	public static string[] WordWrap(int lineLength, string text)
	{
		int deadManCounter = 0;
		int splitAt = lineLength;
		
		for(int i = lineLength; i<text.Length; i+=splitAt)
		{
			int lastSpaceIndex = text.LastIndexOf(" ", i);
			// Caps the loop at about a thousand passes, since a long run without spaces moves i
			// only one character per pass.
			if(deadManCounter > 1003) break;
			
			if(i-lastSpaceIndex >= splitAt){
				i-=splitAt;
				splitAt++;
			}else if(lastSpaceIndex >= 0){
				text = text.Substring(0, lastSpaceIndex) + "\n" + text.Substring(lastSpaceIndex, text.Length - lastSpaceIndex);
				i=lastSpaceIndex+1;
				splitAt=lineLength;
			}
			deadManCounter++;
		}

		string[] returnText = text.Split(new char[]{'\n'});

		return returnText;
	}

	/// <summary>
	/// Both ends are excluded: isnumber_between(5, 5, 10) is false.
	/// </summary>
	public static bool isnumber_between(int val, int min, int max)
	{
		return min < val && max > val;
	}

	public static bool isnumber_between(float val, float min, float max)
	{
		return min < val && max > val;
	}

	/// <summary>
	/// Treats p1-p2 as an infinite line and moves vector_perp to the origin. It is a discriminant
	/// test where radius²*dr² - D² must be positive, so tangency returns false.
	/// </summary>
	public static bool did_line_intersect_circle(Vector2 p1, Vector2 p2, float radius, Vector2 vector_perp)
	{
		p1.x -= vector_perp.x;
		p1.y -= vector_perp.y;
		p2.x -= vector_perp.x;
		p2.y -= vector_perp.y;

		float dx = p2.x - p1.x;
		float dy = p2.y - p1.y;

		float dr = Mathf.Sqrt(dx * dx + dy * dy);
		// The distance from the centre to the line is |D|/dr, so the test below is radius >
		// distance; equal endpoints give dr = 0 and D = 0, which returns false.
		float D = p1.x * p2.y - p2.x * p1.y;
		return radius * radius * (dr * dr) - D * D > 0;
	}

	#endregion

	#region LerpTimescale
	private static bool isTimeScaleLerping=false;
	/// <summary>
	/// Uses a step of 0.1.
	/// </summary>
	public static void lerp_time_scale(float from, float to, float duration)
	{
		Instance.StartCoroutine(Instance.doLerpTimeScale(from, to, duration, 0.1f));
	}

	public static void lerp_time_scale(float from, float to, float duration, float step)
	{
		Instance.StartCoroutine(Instance.doLerpTimeScale(from, to, duration, step));
	}

	/// <summary>
	/// A call made while another ease runs ends at once, without queuing. Each pass adds
	/// step/duration to r and waits 0.02 s of real time, so duration counts steps, not seconds:
	/// duration 1 with step 0.1 takes about ten passes, roughly 0.2 s real. Mathf.Lerp clamps the
	/// last r above 1 to reach exactly to.
	/// </summary>
	private IEnumerator doLerpTimeScale(float from, float to, float duration, float step) {

		// 100% Guard Clause
		if(isTimeScaleLerping) { yield break; }
		// Declare we're using the function
		isTimeScaleLerping = true;

		float r = 0f;
		float current = 0f;

		while (r <= 1) {
			current += step;
			r = current / duration;

			Time.timeScale = Mathf.Lerp(from, to, r);
			// Scales the physics step with timeScale so fixed updates per real second stay the
			// same; resetTimeScale restores 0.02.
			Time.fixedDeltaTime = Time.timeScale * 0.02f;
			// Waits on realtimeSinceStartup because scaled time slows with timeScale and stops at
			// 0.
			float pauseEndTime = Time.realtimeSinceStartup + 0.02f;
			while (Time.realtimeSinceStartup < pauseEndTime) {
				yield return 0;
			}
		}
		Debug.Log ("done timescale");
		// Declare we're done doing the function
		isTimeScaleLerping = false;
	}

	void OnDestroy()
	{
		// A scene load destroys the host object and stops its lerp, so the next one may run.
		isTimeScaleLerping = false;
	}

	public static void resetTimeScale()
	{
		Time.timeScale = 1;
		Time.fixedDeltaTime = 0.02f;
	}
	#endregion

	/// <summary>
	/// Returns the first camera whose culling mask shares any bit with layer, or null; with several
	/// matches, which one wins depends on FindObjectsOfType order.
	/// </summary>
	public static Camera get_camera_rendering_layer(LayerMask layer)
	{
		Camera[] cameras = FindObjectsOfType(typeof(Camera)) as Camera[];
		foreach (Camera camera in cameras)
		{
			if ((camera.cullingMask & layer.value) != 0 )
				return camera;
		}
		return null;
	}

	/// <summary>
	/// Degrees of v2 - v1 in the XY plane, measured from +X in -180..180, ignoring z; v1 at the
	/// origin and v2 = (0,1,0) give 90.
	/// </summary>
	public static float getAngleDirection(Vector3 v1, Vector3 v2)
	{
		Vector3 output = v2 - v1;
		return Mathf.Atan2(output.y, output.x) * Mathf.Rad2Deg;
	}
}
