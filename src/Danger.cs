/*
 * Moves a hazard leftward at a constant speed with a randomly signed spin, and destroys it once it
 * is five units past the camera's left edge. On its first collision with an object carrying a
 * SquidController it calls Damage, swaps in the damaged sprite, plays its sound and disables its
 * collider half a second later; hit_ makes later collisions do nothing.
 */
using UnityEngine;

public class Danger : MonoBehaviour {
  public Sprite damagedSprite;
  public float speed;
  public float initialRotationSpeed;

  bool hit_;
  float timeToDeactivate_;
  Rigidbody2D rigidbody_;
  SpriteRenderer spriteRenderer_;
  AudioSource audioSource_;

  public void Awake() {
    hit_ = false;
    rigidbody_ = GetComponent<Rigidbody2D>();
    spriteRenderer_ = GetComponent<SpriteRenderer>();
    audioSource_ = GetComponent<AudioSource>();
    // Random.Range(0, 2) returns 0 or 1, so this gives -1 or +1 and only the spin direction
    // varies.
    rigidbody_.angularVelocity = initialRotationSpeed * (Random.Range(0, 2) * 2 - 1);
  }

  // Update is called once per frame
  public void Update() {
    rigidbody_.velocity = speed * Vector2.left;

    // Half the view width is orthographicSize * aspect; with size 5, aspect 2 and camera x 0,
    // destruction happens below x = -15.
    if (transform.position.x < Camera.main.transform.position.x - Camera.main.orthographicSize * Camera.main.aspect - 5) {
      Destroy(gameObject);
    }

    if (hit_) {
      timeToDeactivate_ = timeToDeactivate_ - Time.deltaTime;
      if (timeToDeactivate_ < 0) {
        GetComponent<BoxCollider2D>().enabled = false;
      }
    }   
  }

  public void OnCollisionEnter2D(Collision2D other) {
    if (hit_) {
      return;
    }

    SquidController squidController = other.gameObject.GetComponent<SquidController>();

    if (squidController != null) {
      squidController.Damage();

      if (damagedSprite != null) {
        spriteRenderer_.sprite = damagedSprite;
      }

      hit_ = true;

      audioSource_.Play();

      timeToDeactivate_ = 0.5f;
    }
  }
}
