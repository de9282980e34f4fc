/*
 * Checks the filters, Positioner, ImageNumber and GetObjects against the stub engine's static
 * Time, Screen and Drawn state, which each test sets for itself.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The engine stand-in is static: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class RuleTests
{
	[Fact]
	public void FiltersCloseAShareOfTheGapEachCall()
	{
		Time.deltaTime = 0.02f;
		FloatFilter f = new FloatFilter(5);
		// With speed 5 and deltaTime 0.02, the expected values close a tenth of the gap: 0 goes to
		// 10, then 10 plus a tenth of 90 is 19.
		Assert.Equal(10f, f.Update(100), 3);
		Assert.Equal(19f, f.Update(100), 3);
		AngleFilter a = new AngleFilter(5) { holder = 350 };
		// The short way from 350 to 10 is +20, so a tenth of it gives 352, not a step backwards.
		Assert.Equal(352f, a.Update(10), 3);
		Assert.Equal(1f, new Vector3Filter(5).Update(new Vector3(10, 0, 0)).x, 3);
		QuaternionFilter q = new QuaternionFilter(5) { holder = new Quaternion(0, 0, 0, 1) };
		Assert.InRange(q.Update(new Quaternion(0, 0, 1, 0)).z, 0.05f, 0.2f);
	}

	[Fact]
	public void PositionerScalesToTheScreenAndAnchors()
	{
		Screen.width = 1536;
		Screen.height = 2048;
		Positioner p = new Positioner(HPosition.HRight, VPosition.VBottom, 100, 50);
		// At twice 768 by 1024, sizes double to 200 by 100, and bottom-right anchoring gives 1536
		// − 200 and 2048 − 100.
		Assert.Equal(new[] { 200, 100, 1336, 1948 }, new[] { p.Width, p.Height, p.X, p.Y });
		Screen.width = 1080;
		Screen.height = 600;
		p = new Positioner(HPosition.HCenter, VPosition.VCenter, 190, 95);
		Assert.Equal(1024f, p.referenceWidth);
		// 190 × 1080 / 1024 is about 200, centred at (1080 − 200) / 2 = 440.
		Assert.Equal(new[] { 200, 440 }, new[] { p.Width, p.X });
	}

	[Fact]
	public void ImageNumberDrawsTwoDigitsSideBySide()
	{
		Screen.width = 768;
		Screen.height = 1024;
		Engine.Drawn.Clear();
		new ImageNumber(HPosition.HLeft, VPosition.VTop).Number(42);
		Assert.Equal(new[] { "n4", "n2" }, Engine.Drawn.ConvertAll(d => d.texture.name));
		// The second digit starts 5 pixels inside the first one's width, and 10 pixels inside at
		// double screen size.
		Assert.Equal(Engine.Drawn[0].rect.width - 5, Engine.Drawn[1].rect.x);
		Screen.width = 1536;
		Screen.height = 2048;
		Engine.Drawn.Clear();
		new ImageNumber(HPosition.HLeft, VPosition.VTop).Number(42);
		Assert.Equal(Engine.Drawn[0].rect.width - 10, Engine.Drawn[1].rect.x);
	}

	[Fact]
	public void GetObjectsFindsActiveObjectsByName()
	{
		Application.LoadLevel("Empty");
		GameObject a = new GameObject("a");
		new GameObject("b").active = false;
		Dictionary<string, GameObject> objs = ALLARIABehaviour.GetObjects(new[] { "a", "b", "c" });
		Assert.Same(a, objs["a"]);
		Assert.Null(objs["b"]);
		Assert.Null(objs["c"]);
		Assert.Throws<ArgumentException>(() => ALLARIABehaviour.GetObjects(new[] { "a", "a" }));
	}
}
