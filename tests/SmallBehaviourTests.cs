/*
 * Tests small standalone behaviours, each built on a fresh object without a mission: a spinner, a
 * bobbing marker, a look-at camera, intro animations, two hiding helpers, a clicked score counter
 * and an item sorter. Each test takes one plain step so startup code runs. It then advances game
 * time with EngineLoop.Step or Run and checks transforms, animator states, text and active flags.
 */
using UnityEngine;
using Xunit;

public class SmallBehaviourTests : GameTest
{
	/// <summary>
	/// Vectors are compared per component to three decimal places because rotations and look
	/// directions carry float rounding.
	/// </summary>
	static void Near(Vector3 expected, Vector3 actual)
	{
		Assert.Equal(expected.x, actual.x, 3);
		Assert.Equal(expected.y, actual.y, 3);
		Assert.Equal(expected.z, actual.z, 3);
	}

	[Fact]
	public void RotateGameobjectTurnsSpeedDegreesASecond()
	{
		GameObject go = Build("spinner", typeof(RotateGameobject));
		go.GetComponent<RotateGameobject>().speed = 90;

		// At 90 per second, one second turns forward from +z to +x, a quarter turn about y.
		EngineLoop.Run(1f);

		Near(new Vector3(1f, 0f, 0f), go.transform.forward);
	}

	[Fact]
	public void MovePointoutBobsFiveDownAndBack()
	{
		var go = new GameObject("marker");
		go.transform.position = new Vector3(0f, 2f, 0f);
		go.AddComponent<MovePointout>();
		// The plain step runs startup with the marker at height 2 before any timed step.
		EngineLoop.Step();

		// The descent takes a quarter second. At 0.125 s the marker is halfway (2 − 2.5 = −0.5),
		// at 0.25 s it is at −3, five below the start. It is back at 2 by 0.5 s and at −3 again at
		// 0.75 s.
		EngineLoop.Step(0.125f);
		Assert.Equal(-0.5f, go.transform.position.y, 3);
		EngineLoop.Step(0.125f);
		Assert.Equal(-3f, go.transform.position.y, 3);
		EngineLoop.Step(0.25f);
		Assert.Equal(2f, go.transform.position.y, 3);
		EngineLoop.Step(0.25f);
		Assert.Equal(-3f, go.transform.position.y, 3);
	}

	[Fact]
	public void CJCamerLooksAtItsTarget()
	{
		var camera = new GameObject("camera").AddComponent<CJCamer>();
		camera.target = new GameObject("target").transform;
		camera.target.position = new Vector3(0f, 0f, -4f);
		// With the target at z −4 the camera faces −z. Moving the target to +x turns it within one
		// step, so tracking has no lag.
		EngineLoop.Step();
		Near(new Vector3(0f, 0f, -1f), camera.transform.forward);

		camera.target.position = new Vector3(3f, 0f, 0f);
		EngineLoop.Step();

		Near(new Vector3(1f, 0f, 0f), camera.transform.forward);
	}

	[Fact]
	public void StartAnimationsPlayTheirStateAndShowTheGunAfter32Seconds()
	{
		var scene = new GameObject("intro");
		var animator = scene.AddComponent<Animator>();
		scene.AddComponent<StartAnimaton>().AnimationNamme = "fly";
		var soldier = new GameObject("soldier");
		soldier.AddComponent<Animator>();
		var start = soldier.AddComponent<StartAnimaiotn>();
		start.anim_name = "aim";
		start.Gun = Child(soldier, "Gun");

		// After the first frame both animators are in their named states and the gun is still
		// hidden.
		EngineLoop.Step();
		Assert.True(animator.GetCurrentAnimatorStateInfo(0).IsName("fly"));
		Assert.True(soldier.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("aim"));
		Assert.False(start.Gun.activeSelf);

		// Steps are taken in 0.5 s ticks: at 31.5 s the gun is hidden, and one more half second
		// (32 s) shows it.
		EngineLoop.Run(31.5f, 0.5f);
		Assert.False(start.Gun.activeSelf);
		EngineLoop.Run(0.5f, 0.5f);
		Assert.True(start.Gun.activeSelf);
	}

	[Fact]
	public void HideBtgnHidesItsObjectAtStart()
	{
		GameObject button = Build("button", typeof(hideBtgn));

		// One step runs startup, which must deactivate the object.
		EngineLoop.Step();

		Assert.False(button.activeSelf);
	}

	[Fact]
	public void YincangHidesItsObjectWhenSent()
	{
		GameObject panel = Build("panel", typeof(yincang));
		EngineLoop.Step();

		// setYC is invoked by name through SendMessage, the way Unity delivers messages.
		panel.SendMessage("setYC");

		Assert.False(panel.activeSelf);
	}

	[Fact]
	public void ValueToExampleCountsTheScoreUpOnClickAndFlashesOnRelease()
	{
		GameObject cube = Build("cube", typeof(Renderer), typeof(ValueToExample));
		var example = cube.GetComponent<ValueToExample>();
		Material material = cube.GetComponent<Renderer>().material;
		EngineLoop.Step();

		// A click sets score to 15 at once. The displayed text starts at 0 and counts up with a
		// sound: 6 after 0.4 s, then 15 with the sound stopped after 1.1 s.
		cube.SendMessage("OnMouseDown");
		Assert.Equal(15, example.score);
		Assert.Equal("最高分: 0", example.scoreDisplay.text);
		Assert.True(example.ads.isPlaying);
		EngineLoop.Step(0.4f);
		Assert.Equal("最高分: 6", example.scoreDisplay.text);
		Assert.True(example.ads.isPlaying);
		EngineLoop.Step(0.7f);
		Assert.Equal("最高分: 15", example.scoreDisplay.text);
		Assert.False(example.ads.isPlaying);

		// Release tints the material to (1, 1, 0.1) and scales x and z by 1.5. Half a second later
		// both are back to white and unit scale.
		cube.SendMessage("OnMouseUp");
		Assert.True(material.color == new Color(1f, 1f, 0.1f));
		Near(new Vector3(1.5f, 1f, 1.5f), cube.transform.localScale);
		EngineLoop.Step(0.5f);
		Assert.True(material.color == Color.white);
		Near(Vector3.one, cube.transform.localScale);
	}

	[Fact]
	public void SortedItemsOrdersTheItemsByStartPosition()
	{
		var sorted = new GameObject("items").AddComponent<SortedItems>();

		// One step runs startup. The expected order follows each item's start position, not its
		// name.
		EngineLoop.Step();

		Assert.Equal(new[] { "ITEM01", "ITEM75", "ITEM64", "ITEM05" }, sorted.items.ConvertAll(i => i.itemName));
	}
}
