/*
 * Keeps the camera behind and above a target at a fixed distance, easing its yaw and height toward
 * the target's each frame and then aiming at it. LateUpdate lets the target finish moving first.
 */
using UnityEngine;

public class CamFollow : MonoBehaviour {
  public Transform target;
  public float distance = 10.0f;
  public float height = 5.0f;
  public float heightDamping = 2.0f;
  public float rotationDamping = 3.0f;

  void Start()
  {
    if (!target)
    {
       target = GameObject.FindWithTag("FollowCivilian").transform; 
    }
  }

  void LateUpdate () {
    if(!target) return;
    float wantedRotationAngle = target.eulerAngles.y;
    float wantedHeight = target.position.y + height;
 
    float currentRotationAngle = transform.eulerAngles.y;
    float currentHeight = transform.position.y;
 
    // The step is damping times deltaTime; at 3 and 0.02 s each frame closes 6% of the gap.
    // LerpAngle crosses the 0/360 wrap the short way.
    currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
    currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.deltaTime);
 
    Quaternion currentRotation = Quaternion.Euler(0, currentRotationAngle, 0);
 
    transform.position = target.position;
    // Backs off along the eased yaw; at yaw 0 and distance 10 the camera sits 10 units behind on
    // z.
    transform.position -= currentRotation * Vector3.forward * distance;
 
    transform.position = new Vector3(transform.position.x,currentHeight,transform.position.z);

    transform.LookAt (target);
  }
}
