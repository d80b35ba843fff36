using UnityEngine;
using System;

public class CannonFireMove : MonoBehaviour
{
  public Transform fireMid1;
  public Transform fireMid2;
  public Transform fireMid3;
  public Transform fireMid4;
  public Transform fireLong;
  public Transform fireLong2;

  // Use this for initialization
  void Start()
  {
    // Hidden at start; the flash shows only when something else activates it.
    gameObject.SetActive(false);
  }

  // Update is called once per frame
  void Update()
  {
    // Only z is randomised each frame, between 0 and 90 degrees, to vary the flash.
    Vector3 euler = transform.localEulerAngles;
    euler.z = UnityEngine.Random.Range(0, 90);
    transform.localEulerAngles = euler;
  }
}
