// The start: does the host's part. Builds levels 0 and 1 from the scripts as their scenes would,
// turns each typed line of key names into input, runs its frames and prints what a player would see.
using System;
using System.Linq;
using UnityEngine;

Game.Start();
Console.WriteLine(Game.Status());
string line;
while ((line = Console.ReadLine()) != null) Console.WriteLine(Game.Play(line));

public static class Game {
	public static Race race;
	public static GameObject[] lights;

	public static void Start() {
		Application.levels = new Action[] { Level0, Level1 };
		Application.LoadLevel(0);
		// LoadLevel only marks the level to load and the frame's end builds it, so this
		// zero-length frame is what creates level 0.
		Application.RunFrame(0);
	}

	static void Level0() {
		new GameObject("Title").AddComponent<SwitchLevel0>();
	}

	static void Level1() {
		var cube = new GameObject("WallCube");
		var crush = cube.AddComponent<Crush>();
		crush.clipPass = new AudioClip { name = "pass" };
		crush.clipDie = new AudioClip { name = "die" };
		// Triggers fire only between a trigger and a collider that is not one, so the cube must be
		// the trigger to meet the lights.
		cube.AddComponent<Collider>().isTrigger = true;
		var gate = Child(cube, "Gate");
		gate.AddComponent<ParticleSystem>();
		gate.AddComponent<Renderer>();
		// The wall cube is a prefab: an asset, not an object of the level.
		Application.objects.Remove(cube);
		// The gate is its own entry in the object list, so it is taken out too; copying the cube
		// brings a gate along.
		Application.objects.Remove(gate);

		var player = new GameObject("Player");
		race = player.AddComponent<Race>();
		race.accelerate = 2;
		var update = player.AddComponent<UpdatePlayer>();
		lights = new[] { update.R = Light(player, "R", 0), update.Y = Light(player, "Y", 1), update.B = Light(player, "B", 2) };
		Child(player, "Camera").AddComponent<cameraScript>().otherscript = race;
		var walls = new GameObject("Walls").AddComponent<WallCreator>();
		walls.wallCubePrefab = cube;
		walls.Player = player;
		walls.otherScript = race;
		new GameObject("Switch").AddComponent<SwitchLevel1>();
	}

	static GameObject Light(GameObject player, string name, int lane) {
		var light = Child(player, name);
		light.AddComponent<CarInfo>().whichRoute = lane;
		light.AddComponent<ParticleSystem>();
		light.AddComponent<Collider>();
		// Lane n sits 4n to the right of the player, so lanes 0, 1 and 2 are at x 0, 4 and 8.
		light.transform.localPosition = new Vector3(lane * 4, 0, 0);
		return light;
	}

	static GameObject Child(GameObject parent, string name) {
		var child = new GameObject(name);
		child.transform.parent = parent.transform;
		return child;
	}

	// Half a second at 60 frames a second, the line's keys pressed in the first frame.
	public static string Play(string line) {
		// Words that are not KeyCode names in exact case are dropped, so "return" presses nothing.
		var keys = line.Split(' ', StringSplitOptions.RemoveEmptyEntries).Where(w => Enum.IsDefined(typeof(KeyCode), w)).Select(Enum.Parse<KeyCode>).ToArray();
		// The keys count as pressed in the first frame only, so a word on a line gives one press.
		for (int i = 0; i < 30; i++) Application.RunFrame(1f / 60, i == 0 ? keys : new KeyCode[0]);
		return Status();
	}

	public static string Status() {
		// In level 0 the race object does not exist yet, so nothing below may run there.
		if (Application.loadedLevel == 0) return "level 0: Return starts the race";
		float z = race.transform.position.z;
		// These are the three nearest cubes ahead, nearest first and then left to right.
		var gates = Application.objects.Select(o => o.GetComponent<Crush>()).Where(c => c != null && c.transform.position.z > z)
			.OrderBy(c => c.transform.position.z).ThenBy(c => c.transform.position.x).Take(3);
		return $"level 1: at {z:0.0} speed {race.speed:0.0} | " + string.Join(" ", lights.Select(l => $"{l.name} lane {l.GetComponent<CarInfo>().whichRoute} {l.GetComponent<CarInfo>().carColor}"))
			+ " | next wall " + string.Join(" ", gates.Select(c => c.cubeColor));
	}
}
