/*
 * Every spawnTime seconds, instantiates a random prefab at the spawner's x and a random y within
 * the camera's half-height. Prefabs named LostAtlantis or Boat use fixed heights instead.
 */
using System.Collections.Generic;
using UnityEngine;

public class DangerSpawner : MonoBehaviour {
  public float spawnTime;
  public List<GameObject> dangerPrefabs;
  public float lostAtlantisY;
  public float boatY;
  float timeToSpawn_;

  public void Awake() {
    // Starting at zero makes the first spawn happen on the first Update.
    timeToSpawn_ = 0;
  }

  // Update is called once per frame
  public void Update() {
    timeToSpawn_ = timeToSpawn_ - Time.deltaTime;

    if (timeToSpawn_ < 0) {
      SpawnDanger();
      timeToSpawn_ = spawnTime;
    }
  }

  public void SpawnDanger() {
    Vector2 randomPosition = new Vector2(transform.position.x,
                                         (Random.value * 2 - 1) * Camera.main.orthographicSize);

    GameObject dangerPrefab = dangerPrefabs[Random.Range(0, dangerPrefabs.Count)];

    if (dangerPrefab.name == "LostAtlantis") {
      randomPosition.y = lostAtlantisY;
    } else if (dangerPrefab.name == "Boat") {
      randomPosition.y = boatY;
    }

    GameObject clone = Instantiate(dangerPrefab);
    clone.transform.position = randomPosition;
  }
}
