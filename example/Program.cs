// Unity's part: the scenes in code, and frames played from typed input.
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using static System.Console;

// Builds the game's scenes in code, loads the Game scene and then plays it from standard input,
// one command line at a time. Each line gives a frame count, an optional up or down and an
// optional space. These set the stub Input fields, the engine is stepped that many frames of
// frameTime seconds, and every live object is printed with its position and its shown sprite, text
// or score. Lines that do not match get a usage hint and change nothing. Register must run before
// Load, because Load looks up the scene builder by name.
Scenes.Register();
Engine.Load("Game");
for (string line; (line = ReadLine()) != null;) {
  // Capping the count at six digits keeps int.Parse from overflowing; "3 up space", for example,
  // gives groups "3", "up" and " space".
  Match match = Regex.Match(line.Trim(), @"^(\d{1,6})(?: (up|down))?( space)?$");
  if (!match.Success) {
    WriteLine("FRAMES [up|down] [space]");
    continue;
  }
  Input.vertical = match.Groups[2].Value switch { "up" => 1, "down" => -1, _ => 0 };
  // Engine.Frame clears spaceDown after each frame, so space is pressed only on the first of the
  // frames played for this line.
  Input.spaceDown = match.Groups[3].Success;
  // A count of 0 plays no frame but still prints the objects.
  for (int frame = int.Parse(match.Groups[1].Value); frame > 0; --frame) {
    Engine.Frame(Scenes.frameTime);
  }
  foreach (GameObject o in Engine.objects) {
    // A disabled renderer prints "none"; an object with no renderer and no Text prints nothing
    // after its position.
    SpriteRenderer renderer = o.GetComponent<SpriteRenderer>();
    WriteLine($"{o.name} ({o.transform.position.x:0.00}, {o.transform.position.y:0.00}) " +
      (renderer?.enabled == false ? "none" : renderer?.sprite.name) + o.GetComponent<Text>()?.text +
      (o.GetComponent<SquidController>() is SquidController squid ? " score " + squid.Score : ""));
  }
}

public static class Scenes {
  public const float frameTime = 0.125f;

  public static void Register() {
    Engine.scenes["Game"] = BuildGame;
    Engine.scenes["Score"] = () => new GameObject("Score").AddComponent<Text>().gameObject.AddComponent<Score>();
  }

  static void BuildGame() {
    Camera camera = new GameObject("Camera").AddComponent<Camera>();
    camera.orthographicSize = 5;
    // Half the view's height is 5, so its half-width is 5 * 16 / 9 = 80 / 9, about 8.89; the
    // spawner at x 10 is therefore outside the view on the right.
    camera.aspect = 16f / 9;

    SquidController squid = Part("Squid").gameObject.AddComponent<SquidController>();
    squid.transform.position = new(-7, 0, 0);
    squid.gameObject.AddComponent<Rigidbody2D>();
    squid.gameObject.AddComponent<BoxCollider2D>();
    squid.moveSpeed = 5;
    squid.mouth = Part("Mouth");
    squid.leftEye = Part("LeftEye");
    squid.rightEye = Part("RightEye");
    squid.mouthSprites = Sprites("Mouth");
    squid.leftEyeSprites = Sprites("LeftEye");
    squid.rightEyeSprites = Sprites("RightEye");
    squid.decorations = new() { Part("Bandage"), Part("Plaster") };
    foreach (SpriteRenderer eye in new[] { squid.leftEye, squid.rightEye }) {
      SpriteJitter jitter = eye.gameObject.AddComponent<SpriteJitter>();
      jitter.jitterMinAmount = 0.02f;
      jitter.jitterMaxAmount = 0.05f;
    }

    DangerSpawner spawner = new GameObject("DangerSpawner").AddComponent<DangerSpawner>();
    spawner.transform.position = new(10, 0, 0);
    spawner.spawnTime = 0.25f;
    spawner.boatY = 4.75f;
    spawner.lostAtlantisY = -4.5f;
    spawner.dangerPrefabs = new() { Prefab("Boat"), Prefab("LostAtlantis"), Prefab("Rock") };

    new GameObject("LevelController").AddComponent<LevelController>().squid = squid;
  }

  /// <summary>
  /// Each part gets two frames named after it, such as Mouth1 and Mouth2.
  /// </summary>
  static Sprite[] Sprites(string part) => new Sprite[] { new() { name = part + "1" }, new() { name = part + "2" } };

  static SpriteRenderer Part(string name) {
    SpriteRenderer part = new GameObject(name).AddComponent<SpriteRenderer>();
    part.sprite = new() { name = name };
    return part;
  }

  // Prefabs are assets, out of the scene.
  static GameObject Prefab(string name) {
    GameObject prefab = Part(name).gameObject;
    // The GameObject constructor adds every object to the scene, so the prefab is taken out again;
    // it still holds the components added below, which Instantiate copies.
    Engine.objects.Remove(prefab);
    Danger danger = prefab.AddComponent<Danger>();
    danger.speed = 8;
    danger.initialRotationSpeed = 90;
    danger.damagedSprite = new() { name = name + "Damaged" };
    prefab.AddComponent<Rigidbody2D>();
    prefab.AddComponent<AudioSource>();
    prefab.AddComponent<BoxCollider2D>();
    return prefab;
  }
}
