using System.Linq;
using UnityEngine;
using Xunit;

// One class: the tests share the stand-in's scene.
public class GameTests {
  readonly SquidController squid_;

  public GameTests() {
    Scenes.Register();
    Engine.Load("Game");
    squid_ = One<SquidController>();
  }

  static T One<T>() => Engine.All<T>()[0];

  static void Play(int frames, bool space = false, float vertical = 0) {
    Input.vertical = vertical;
    Input.spaceDown = space;
    while (frames-- > 0) {
      Engine.Frame(Scenes.frameTime);
    }
  }

  [Fact]
  public void RoundEndsOnScoreSceneAndSpaceStartsGameAgain() {
    Play(160, true);
    Assert.Contains(squid_.gameObject, Engine.objects);
    Play(2);
    Assert.Equal("Score: " + squid_.Score, One<UnityEngine.UI.Text>().text);
    Play(2, true);
    Assert.Equal(0, LevelController.score);
  }
}
