/*
 * These tests drive the game the way the start does, with Game.Start, Game.Play and
 * Application.RunFrame, and then read the shared static state: Application.objects, Game.lights,
 * Game.race and AudioSource.played. Each test rebuilds from level 0, because Game.Start queues
 * that level and its zero-length frame clears the old objects. StartRace then also empties the
 * recorded sounds. Walls are found through their Crush components, and the steering helpers turn
 * target lanes into key names for Game.Play.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using C = CubeColor.CubeColorEnum;

// Each test plays the levels that the start builds, through the stand-in's frames.
public class GameTests {
	/// <summary>
	/// These are the expected colours for the particles and for the gates; PURPLE is built as (1,
	/// 0, 1), which equals Color.magenta.
	/// </summary>
	static readonly Dictionary<C, Color> colors = new Dictionary<C, Color> {
		{ C.RED, Color.red }, { C.YELLOW, Color.yellow }, { C.BLUE, Color.blue }, { C.ORANGE, new Color(1, 0.5f, 0) },
		{ C.GREEN, Color.green }, { C.PURPLE, new Color(1, 0, 1) }, { C.BLACK, Color.black }, { C.WHITE, new Color(1, 1, 1) } };
	// The lights, R Y B, that a colour lets pass.
	static readonly Dictionary<C, string> passes = new Dictionary<C, string> {
		{ C.RED, "R" }, { C.YELLOW, "Y" }, { C.BLUE, "B" }, { C.ORANGE, "RY" }, { C.GREEN, "YB" }, { C.PURPLE, "RB" }, { C.BLACK, "RYB" }, { C.WHITE, "" } };

	/// <summary>
	/// Return is pressed only in the first of Play's 30 frames, so level 1 loads at the end of that
	/// frame and already runs for the other 29 frames.
	/// </summary>
	static void StartRace() {
		Game.Start();
		Game.Play("Return");
		AudioSource.played.Clear();
	}

	static CarInfo Car(int light) => Game.lights[light].GetComponent<CarInfo>();

	static IEnumerable<Crush> Cubes() => Application.objects.Select(o => o.GetComponent<Crush>()).Where(c => c != null);

	/// <summary>
	/// Exact float equality works here because walls sit at multiples of 30, as checked below.
	/// Ordering by x makes index i stand for lane i in Lanes.
	/// </summary>
	static Crush[] Wall(float z) => Cubes().Where(c => c.transform.position.z == z).OrderBy(c => c.transform.position.x).ToArray();

	/// <summary>
	/// The 1000-frame cap ends the loop even when the condition never holds, so the assertion after
	/// it fails instead of the test hanging.
	/// </summary>
	static void RunUntil(Func<bool> done) {
		for (int i = 0; i < 1000 && !done(); i++) Application.RunFrame(1f / 60);
	}

	// Steers R, Y and B into the given lanes, a lane a line.
	static void Steer(params int[] lanes) {
		// The pairs are the left and right keys of R, Y and B. A light moves at most one lane per
		// Play, so two steps reach any of lanes 0 to 2; for example, lane 2 becomes 1 and then 0
		// under A.
		var keys = new[] { ("A", "D"), ("LeftArrow", "RightArrow"), ("Mouse0", "Mouse1") };
		for (int step = 0; step < 2; step++)
			Game.Play(string.Join(" ", Enumerable.Range(0, 3).Select(l => Car(l).whichRoute > lanes[l] ? keys[l].Item1 : Car(l).whichRoute < lanes[l] ? keys[l].Item2 : "")));
	}

	[Fact]
	public void ReturnSwitchesLevels() {
		Game.Start();
		Game.Play("Return");
		Assert.Equal(1, Application.loadedLevel);
		Game.Play("Return");
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void KeysMoveEachLightALaneWithinLanes() {
		StartRace();
		Game.Play("A LeftArrow Mouse1");
		Assert.Equal(new[] { 0, 0, 2 }, Enumerable.Range(0, 3).Select(l => Car(l).whichRoute));
		Game.Play("D RightArrow Mouse0");
		Assert.Equal(new[] { 1, 1, 1 }, Enumerable.Range(0, 3).Select(l => Car(l).whichRoute));
		Game.Play("A");
		Assert.Equal(new[] { 0, 1, 1 }, Enumerable.Range(0, 3).Select(l => Car(l).whichRoute));
		Assert.All(Game.lights, l => Assert.Equal(l.GetComponent<CarInfo>().whichRoute * 4, l.transform.position.x, 3));
	}

	[Fact]
	public void LightsSharingALaneMixTheirColours() {
		StartRace();
		// The key steps add up. D moves R into Y's lane 1, giving ORANGE. Mouse0 then brings B
		// there too, giving BLACK. RightArrow moves Y to lane 2, leaving R and B PURPLE. Mouse1
		// then joins B with Y, giving GREEN, and R is alone again as RED.
		foreach (var (keys, mixed) in new[] { ("", new[] { C.RED, C.YELLOW, C.BLUE }), ("D", new[] { C.ORANGE, C.ORANGE, C.BLUE }),
			("Mouse0", new[] { C.BLACK, C.BLACK, C.BLACK }), ("RightArrow", new[] { C.PURPLE, C.YELLOW, C.PURPLE }), ("Mouse1", new[] { C.RED, C.GREEN, C.GREEN }) }) {
			Game.Play(keys);
			Assert.Equal(mixed, Enumerable.Range(0, 3).Select(l => Car(l).carColor));
			Assert.Equal(mixed.Select(c => colors[c]), Game.lights.Select(l => l.particleSystem.startColor));
		}
	}

	[Fact]
	public void RigSpeedsUpToTenAndMovesForward() {
		StartRace();
		float speed = Game.race.speed, z = Game.lights[0].transform.position.z;
		Application.RunFrame(0.25f);
		// With accelerate 2, a quarter second adds 0.5 to the speed, and the position advances by
		// the new speed times 0.25. The 10-second frame would add 20, but the speed stops at 10.
		Assert.Equal(speed + Game.race.accelerate * 0.25f, Game.race.speed, 4);
		Assert.Equal(z + Game.race.speed * 0.25f, Game.lights[0].transform.position.z, 4);
		Application.RunFrame(10);
		Assert.Equal(10, Game.race.speed);
	}

	[Fact]
	public void WallsAheadLetEachLightThroughOnce() {
		StartRace();
		var walls = Cubes().GroupBy(c => c.transform.position.z).ToList();
		// There are 1000 walls, at z = 30, 60 and so on up to 30000. The colours of each wall let
		// R, Y and B through exactly once, so the sorted letters are always "BRY".
		Assert.Equal(Enumerable.Range(1, 1000).Select(i => 30f * i), walls.Select(w => w.Key));
		Assert.All(walls, w => Assert.Equal("BRY", string.Concat(w.SelectMany(c => passes[c.cubeColor]).OrderBy(l => l))));
		Assert.All(walls.SelectMany(w => w), c => Assert.Same(Game.race, c.otherscript));
	}

	[Fact]
	public void GatesLetTheRightColoursPassAndStopAWrongOne() {
		StartRace();
		Assert.All(Cubes(),
			c => Assert.Equal(colors[c.cubeColor] with { a = 0.5f }, c.transform.FindChild("Gate").gameObject.renderer.material.color));
		// For each of R, Y and B, this finds the index in the wall of the one cube that lets that
		// light through.
		int[] Lanes(float z) => "RYB".Select(l => Array.FindIndex(Wall(z), c => passes[c.cubeColor].Contains(l))).ToArray();

		Steer(Lanes(30));
		RunUntil(() => Game.race.transform.position.z > 31);
		Assert.Equal(new[] { "pass", "pass", "pass" }, AudioSource.played);
		Assert.Equal(10, Game.race.speed);

		var wrong = Lanes(60);
		// Moving R one lane over, with 2 wrapping to 0, puts it in front of a cube that does not
		// pass R, since only one cube per wall does.
		wrong[0] = (wrong[0] + 1) % 3;
		Steer(wrong);
		RunUntil(() => AudioSource.played.Contains("die"));
		Assert.Contains("die", AudioSource.played);
		Assert.Equal(0, Game.race.speed);
	}
}
