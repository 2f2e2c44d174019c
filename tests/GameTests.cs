using System.Linq;
using UnityEngine;
using Xunit;

// One class: the tests share the stand-in's scene.
public class GameTests {
  readonly SquidController squid_;

  /// <summary>
  /// xUnit makes a new instance for each test, so each test reloads Game, which clears the engine's
  /// object list first.
  /// </summary>
  public GameTests() {
    Scenes.Register();
    Engine.Load("Game");
    squid_ = One<SquidController>();
  }

  static T One<T>() => Engine.All<T>()[0];

  static void Play(int frames, bool space = false, float vertical = 0) {
    Input.vertical = vertical;
    // Space lasts only for the first frame, as Engine.Frame clears it; vertical stays set for
    // every frame.
    Input.spaceDown = space;
    while (frames-- > 0) {
      Engine.Frame(Scenes.frameTime);
    }
  }

  [Fact]
  public void RoundEndsOnScoreSceneAndSpaceStartsGameAgain() {
    // After 160 frames, 20 seconds, the Game scene must still be loaded; two more frames must
    // bring up the Score scene, whose Text shows the squid's final score.
    Play(160, true);
    Assert.Contains(squid_.gameObject, Engine.objects);
    Play(2);
    Assert.Equal("Score: " + squid_.Score, One<UnityEngine.UI.Text>().text);
    // Space on the Score scene must start Game again, with the static LevelController.score back
    // at 0.
    Play(2, true);
    Assert.Equal(0, LevelController.score);
  }

  [Fact]
  public void SquidMovesWithTheAxisInsideTheView() {
    // At moveSpeed 5, 40 frames of 0.125 s would carry the squid 25 up from 0, so ending at
    // exactly 5 shows it is held at the view's top; 80 frames down cover 50 and must stop at -5.
    Play(40, false, 1);
    Assert.Equal(5, squid_.transform.position.y);
    Play(80, false, -1);
    Assert.Equal(-5, squid_.transform.position.y);
  }

  [Fact]
  public void DangersSpawnEverySpawnTimeAtTheirHeightsThenDriftSpinAndVanish() {
    DangerSpawner spawner = One<DangerSpawner>();
    GameObject[] prefabs = spawner.dangerPrefabs.ToArray();
    for (int spawned = 0; spawned < prefabs.Length; ++spawned) {
      // With only the prefab under test in the list, each spawn must clone it; the first clone
      // appears within 1 frame and each later one within 3 more.
      spawner.dangerPrefabs = new() { prefabs[spawned] };
      Play(spawned == 0 ? 1 : 3);
      var dangers = Engine.All<Danger>();
      Assert.Equal(spawned + 1, dangers.Count);
      Vector3 at = dangers[spawned].transform.position;
      Assert.Equal(10, at.x);
      // Boat, LostAtlantis, then a random height.
      Assert.Equal(new[] { 4.75f, -4.5f, at.y }[spawned], at.y);
      Assert.InRange(at.y, -5, 5);
    }
    // The first has moved since frame 2.
    Danger danger = One<Danger>();
    // Five frames of drift at speed 8: 10 - 5 * 8 * 0.125 = 5.
    Assert.Equal(10 - 5 * danger.speed * Scenes.frameTime, danger.transform.position.x);
    Assert.Equal(danger.initialRotationSpeed, System.Math.Abs(danger.GetComponent<Rigidbody2D>().angularVelocity));
    // 5 past the view's left edge, -80 / 9, after a frame.
    danger.transform.position = new(-80f / 9 - 5 + danger.speed * Scenes.frameTime + 0.01f, 0, 0);
    // After one frame's drift of 8 * 0.125 = 1, it sits 0.01 short of that line and must stay; the
    // next frame carries it past, and it must be gone.
    Play(1);
    Assert.Contains(danger.gameObject, Engine.objects);
    Play(1);
    Assert.DoesNotContain(danger.gameObject, Engine.objects);
  }

  [Fact]
  public void DangerHitScoresOnceShowsDamageAndLetsTheSquidThrough() {
    Play(1);
    One<DangerSpawner>().SpawnDanger();
    var dangers = Engine.All<Danger>();
    Sprite own = dangers[1].GetComponent<SpriteRenderer>().sprite;
    // With damagedSprite null, the second danger must keep its own sprite after a hit.
    dangers[1].damagedSprite = null;
    // Onto the squid at -7, after a frame's drift, off and on again.
    foreach (float x in new[] { 0, -6.5f, 0, -6.5f, 0, 0 }) {
      Play(1);
      dangers.ForEach(d => d.transform.position = new(x, 0, 0));
    }
    // Each of the two dangers touches the squid twice, at -6.5, which drifts to -7.5, but each
    // scores only once, giving 2.
    Assert.Equal(2, squid_.Score);
    Assert.Equal(new[] { dangers[0].damagedSprite, own }, dangers.Select(d => d.GetComponent<SpriteRenderer>().sprite));
    Assert.True(dangers[0].GetComponent<AudioSource>().isPlaying);
    BoxCollider2D box = dangers[0].GetComponent<BoxCollider2D>();
    Assert.True(box.enabled);
    // The hit danger's box is still on in the frame of the hit and must be off one frame later.
    Play(1);
    Assert.False(box.enabled);
  }

  [Fact]
  public void JitterStaysInItsRingWithoutDrifting() {
    Transform eye = One<SpriteJitter>().transform;
    Vector3 rest = eye.position;
    for (int frame = 0; frame < 50; ++frame) {
      Play(1);
      // The offset from the rest point must stay between the jitter's amounts, 0.02 and 0.05, give
      // or take 0.0001 for float rounding.
      Assert.InRange(new System.Numerics.Vector2(eye.position.x - rest.x, eye.position.y - rest.y).Length(), 0.0199f, 0.0501f);
    }
  }

  [Fact]
  public void SpaceScoresAndDamagesEachPartInOrderThenEachDecorationOnce() {
    SpriteRenderer[] face = new[] { squid_.mouth, squid_.leftEye, squid_.rightEye }.Concat(squid_.decorations).ToArray();
    string[] Shown() => face.Select(r => r.enabled ? r.sprite.name : "none").ToArray();
    // With the spawner off, no danger can enter the scene during these 101 frames.
    One<DangerSpawner>().enabled = false;
    Play(1);
    string[] log = new string[5];
    for (int hit = 1; hit <= 100; ++hit) {
      string[] before = Shown();
      Play(1, true);
      string[] after = Shown();
      Assert.Equal(hit, squid_.Score);
      // The first press must change exactly one shown part; each later press may change at most
      // one.
      Assert.InRange(after.Where((shown, part) => shown != before[part]).Count(), hit == 1 ? 1 : 0, 1);
      for (int part = 0; part < 5; ++part) {
        log[part] += after[part] != before[part] ? after[part] + " " : "";
      }
    }
    // The mouth, then each eye, goes from its own sprite to frames 1 and 2, then Bandage and
    // Plaster, hidden until then, appear once each. The remaining presses change nothing, and the
    // decorations list ends empty.
    Assert.Equal(new[] { "Mouth1 Mouth2 ", "LeftEye1 LeftEye2 ", "RightEye1 RightEye2 ", "Bandage ", "Plaster " }, log);
    Assert.Empty(squid_.decorations);
  }
}
