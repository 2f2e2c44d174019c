/*
 * Each frame offsets the object from its starting local position in a random direction, by a
 * distance between the minimum and maximum, producing shaking.
 */
using UnityEngine;

public class SpriteJitter : MonoBehaviour {
  public float jitterMinAmount;
  public float jitterMaxAmount;

  Vector3 initialLocalPosition_;

  public void Awake() {
    initialLocalPosition_ = transform.localPosition;
  }

  // Update is called once per frame
  public void Update() {
    float angle = Random.value * Mathf.PI * 2;
    float amount = Random.Range(jitterMinAmount, jitterMaxAmount);
    Vector3 jitterOffset = new Vector3(Mathf.Cos(angle), Mathf.Sin(angle), 0) * amount;

    // Adding to the stored start position rather than the current one keeps offsets from
    // accumulating into drift.
    transform.localPosition = initialLocalPosition_ + jitterOffset;
  }
}
