/*
 * Moves the squid vertically from input and clamps it inside the camera view. Each Damage call,
 * from a hazard collision or the Space key, adds a point and applies one visible injury: mouth,
 * left eye or right eye sprites advance in order, otherwise a random hidden decoration appears.
 * LevelController reads Score when the round ends.
 */
using System.Collections.Generic;
using UnityEngine;

public class SquidController : MonoBehaviour {
  public float moveSpeed;
  public SpriteRenderer mouth;
  public SpriteRenderer leftEye;
  public SpriteRenderer rightEye;
  public List<SpriteRenderer> decorations;
  public Sprite[] mouthSprites;
  public Sprite[] leftEyeSprites;
  public Sprite[] rightEyeSprites;

  int score_;
  int mouthDamage_;
  int leftEyeDamage_;
  int rightEyeDamage_;

  Rigidbody2D rigidbody_;

  public int Score => score_;

  public void Awake() {
    // Decorations start hidden and are revealed one at a time by Damage.
    foreach (SpriteRenderer decoration in decorations) {
      decoration.enabled = false;
    }
    score_ = 0;
    mouthDamage_ = 0;
    leftEyeDamage_ = 0;
    rightEyeDamage_ = 0;
    rigidbody_ = GetComponent<Rigidbody2D>();
  }

  // Update is called once per frame
  public void Update() {
    // Only the vertical component is driven, so horizontal velocity is always zero here.
    rigidbody_.velocity = new Vector2(0, Input.GetAxis("Vertical")) * moveSpeed;

    float minY = Camera.main.transform.position.y - Camera.main.orthographicSize;
    float maxY = Camera.main.transform.position.y + Camera.main.orthographicSize;
    float minX = Camera.main.transform.position.x - Camera.main.orthographicSize * Camera.main.aspect;
    float maxX = Camera.main.transform.position.x + Camera.main.orthographicSize * Camera.main.aspect;

    transform.position = new Vector3(
      Mathf.Clamp(transform.position.x, minX, maxX),
      Mathf.Clamp(transform.position.y, minY, maxY),
      transform.position.z);

    if (Input.GetKeyDown(KeyCode.Space)) {
      Damage();
    }
  }

  public void Damage() {
    ++score_;

    float random = Random.value;

    // Exhausted parts fall through: with random 0.1 and all mouth sprites used, the left-eye
    // branch runs, since 0.1 < 0.5. If every array and decorations are used up, only the score
    // rises.
    if (random < 0.25 && mouthDamage_ < mouthSprites.Length) {
      mouth.sprite = mouthSprites[mouthDamage_];
      ++mouthDamage_;
    } else if (random < 0.5 && leftEyeDamage_ < leftEyeSprites.Length) {
      leftEye.sprite = leftEyeSprites[leftEyeDamage_];
      ++leftEyeDamage_;
    } else if (random < 0.75 && rightEyeDamage_ < rightEyeSprites.Length) {
      rightEye.sprite = rightEyeSprites[rightEyeDamage_];
      ++rightEyeDamage_;
    } else if (decorations.Count > 0) {
      int index = Random.Range(0, decorations.Count);
      
      decorations[index].enabled = true;
      // Removing the revealed entry stops the same decoration from being chosen twice.
      decorations.RemoveAt(index);
    }
  }
}
