/*
 * Checks the static helper functions against hand-worked numbers: binomial rows and Bezier points,
 * word wrapping, open-interval checks, line-circle hits, quad meshes and angles, layer-to-camera
 * lookup, and time-scale easing.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class HelperTests : GameTest
{
	[Fact]
	public void PascalRowsAndBezierWeights()
	{
		Assert.Equal(new List<int> { 1, 4, 6, 4, 1 }, helper.get_pascal_triangle(4));
		Assert.Equal(new List<int> { 1, 5, 10, 10, 5, 1 }, helper.get_pascal_triangle(5));
		// At t = 0.5 the quadratic weights are 1/4, 1/2 and 1/4, giving x = 0 + 2 + 2 = 4 and y =
		// 0 + 4 + 0 = 4.
		Vector2 mid = helper.apply_bezier_n(0.5f, new List<Vector2> { new Vector2(0, 0), new Vector2(4, 8), new Vector2(8, 0) });
		Assert.Equal(4f, mid.x, 4);
		Assert.Equal(4f, mid.y, 4);
		// At t = 1 only the last control point counts, so z is 4.
		Vector3 end = helper.apply_bezier_n(1f, new List<Vector3> { Vector3.zero, Vector3.one, new Vector3(2, 3, 4) });
		Assert.Equal(4f, end.z, 4);
		Assert.Equal(1.095f, helper.applybounce(0.5f), 4);
	}

	[Fact]
	public void WordWrapBreaksBeforeTheLastSpaceInReach()
	{
		// Each break falls before the last space within five characters, and that space starts the
		// next line. A word longer than the width is kept whole.
		Assert.Equal(new[] { "aaa", " bbb", " ccc" }, helper.WordWrap(5, "aaa bbb ccc"));
		Assert.Equal(new[] { "abcdefgh" }, helper.WordWrap(3, "abcdefgh"));
	}

	[Fact]
	public void BetweenExcludesBothBounds()
	{
		Assert.True(helper.isnumber_between(2, 1, 3));
		Assert.False(helper.isnumber_between(3, 1, 3));
		Assert.False(helper.isnumber_between(1f, 1f, 3f));
	}

	[Fact]
	public void LineMeetsACircleOnlyWithinItsRadius()
	{
		Vector2 a = new Vector2(-10, 0), b = new Vector2(10, 0), center = new Vector2(0, 3);
		// The line runs along the x axis at distance 3 from the centre. A radius of 2 misses, 4
		// crosses, and 3, where the line only touches, counts as no hit.
		Assert.False(helper.did_line_intersect_circle(a, b, 2f, center));
		Assert.True(helper.did_line_intersect_circle(a, b, 4f, center));
		Assert.False(helper.did_line_intersect_circle(a, b, 3f, center));
	}

	[Fact]
	public void QuadAndAngle()
	{
		Mesh quad = helper.create_simple_quad("quad", 2f);
		Assert.Equal("quad", quad.name);
		// With size 2 the corners lie at ±2 in x and z with y at 0, and the six indices make two
		// triangles that share the edge from vertex 1 to vertex 2.
		Assert.Equal(new Vector3(-2, 0, -2), quad.vertices[3]);
		Assert.Equal(new[] { 0, 1, 2, 2, 1, 3 }, quad.triangles);
		// Both cases match atan2 of the z and x steps in degrees: (0, 5) gives 90 and (-1, -1)
		// gives -135.
		Assert.Equal(90f, helper.getAngleDirection(Vector3.zero, new Vector3(0, 1, 5)), 3);
		Assert.Equal(-135f, helper.getAngleDirection(Vector3.one, Vector3.zero), 3);
	}

	[Fact]
	public void TheCameraRenderingALayerIsFound()
	{
		Camera ui = new GameObject("UI").AddComponent<Camera>();
		// Layers 5 and 9 are single bits in the culling masks, and a mask that no camera renders
		// yields null.
		ui.cullingMask = 1 << 5;
		Camera world = new GameObject("World").AddComponent<Camera>();
		world.cullingMask = 1 << 9;
		Assert.Same(world, helper.get_camera_rendering_layer(1 << 9));
		Assert.Same(ui, helper.get_camera_rendering_layer(1 << 5));
		Assert.Null(helper.get_camera_rendering_layer(1 << 3));
	}

	[Fact]
	public void TimeScaleLerpsToItsTargetAndResets()
	{
		helper.lerp_time_scale(1f, 0.8f, 1f);
		Run(0.05f);
		// A level is loaded while the first lerp, toward 0.8 over one second, is still running.
		// The final values show it does not carry on past the load.
		Application.LoadLevel(1);
		helper.lerp_time_scale(1f, 0.5f, 0.2f);
		Run(0.3f);
		Assert.Equal(0.5f, Time.timeScale, 4);
		// fixedDeltaTime follows the scale: 0.02 × 0.5 = 0.01.
		Assert.Equal(0.01f, Time.fixedDeltaTime, 4);
		helper.resetTimeScale();
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(0.02f, Time.fixedDeltaTime);
	}
}
