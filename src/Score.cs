/*
 * Displays the finished round's static score on a Text component; pressing Space reloads the Game
 * scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Score : MonoBehaviour {
  public void Awake() {
    Text text = GetComponent<Text>();
    text.text = "Score: " + LevelController.score;
  }

  // Update is called once per frame
  public void Update() {
    if (Input.GetKeyDown(KeyCode.Space)) {
      SceneManager.LoadScene("Game");
    }
  }
}
