/*
 * Moves the object endlessly around wayPoints at 3 units per second, facing the current point.
 * Within Stop distance it moves on to the next point, wrapping after the last one.
 */
using UnityEngine;

public class MovetoWayPoint : MonoBehaviour {

  public GameObject[] wayPoints;
  private Transform thisTransform;
  private int wayPointIndex;
  public float rotationSpeed = 3f;
  public float Stop;


  void Start () {
    thisTransform = transform;
    wayPointIndex = 0;
    // Replaces the inspector value. Slerp clamps t to 1, so rotation snaps fully, just as LookAt
    // already does.
    rotationSpeed = 4.0f;
  }
  
  void Update () {
   
    float distance = Vector3.Distance (thisTransform.position, wayPoints [wayPointIndex].transform.position);

    if (distance < Stop) {

      // With three points, the index runs 0, 1, 2, 0.
      if (wayPointIndex < wayPoints.Length - 1) {       
        wayPointIndex++;
      } else {
        wayPointIndex = 0;
      }

      thisTransform.LookAt (wayPoints [wayPointIndex].transform.position); 
      thisTransform.rotation = Quaternion.Slerp (thisTransform.rotation, Quaternion.LookRotation (wayPoints[wayPointIndex].transform.position - thisTransform.position), rotationSpeed);

      thisTransform.position += thisTransform.forward * 3.0f * Time.deltaTime;    
    } else {     
      thisTransform.LookAt (wayPoints [wayPointIndex].transform.position); 
      thisTransform.rotation = Quaternion.Slerp (thisTransform.rotation, Quaternion.LookRotation (wayPoints[wayPointIndex].transform.position - thisTransform.position), rotationSpeed);
      thisTransform.position += thisTransform.forward * 3.0f * Time.deltaTime;
    }   
  }
}
