/*
 * Resets the shared score, then after 20 seconds copies the squid's score into the static field
 * and loads the Score scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelController : MonoBehaviour {
  public static int score;
  public SquidController squid;

  public float timer_;

  public void Awake() {
    score = 0;
    timer_ = 20;
  }

  // Update is called once per frame
  public void Update() {
    timer_ = timer_ - Time.deltaTime;

    if (timer_ < 0) {
      score = squid.Score;
      SceneManager.LoadScene("Score");
    }
  }
}
