/*
 * Counts dockTime down while the player's collider stays in the trigger. Once it drops below zero,
 * it fires once: it sets isParked, shows the text, messages Game Manager with Parking and a score
 * of 25, and swaps to animCam for 3.5 s. It then restores the HUD and camera, clears isParked and
 * disables itself.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class DockPoints : MonoBehaviour {

  public float dockTime = 3f;
  public bool isTimeUp;
  public GameObject Hud;
  public GameObject exitPoint;
  public GameObject mainCam;
  public GameObject animCam;
  public Text ParkingText;

  gameManager manager;

  void Start () {
    isTimeUp = false;
    manager = GameObject.Find ("Game Manager").GetComponent<gameManager> ();
  }
  
  void Update () {
	
  }

  void OnTriggerEnter(Collider other) {
    if (other.gameObject.tag == "PlayerCollider") {
      manager.PlaymoveSound ();
    }
  }

  void OnTriggerStay(Collider other){
    if (other.gameObject.tag == "PlayerCollider") {
      // Never reset on exit, so time adds up across visits: two 1.5 s stays reach zero.
      dockTime -= Time.deltaTime;     
      if (dockTime < 0 && !isTimeUp) {
        ParkingText.gameObject.SetActive (true);
        // isTimeUp keeps the block to one run while the player stays inside.
        isTimeUp = true;
        manager.isParked = true;
        Hud.SetActive (false);

        // SendMessage calls any method named Parking on that object's components.
        GameObject.Find ("Game Manager").SendMessage ("Parking", 1);
        // Send the value for Score to GameManager
        GameObject.Find ("Game Manager").SendMessage ("ScoreManager", 25);
        StartCoroutine (CamAnimation ());        

        if (exitPoint) {
          exitPoint.SetActive (false);   
        }                
      }
    }
  }

  IEnumerator CamAnimation(){
    mainCam.SetActive (false);
    animCam.SetActive (true);
    yield return new WaitForSeconds (3.5f);
    ParkingText.gameObject.SetActive (false);
    Hud.SetActive (true);
    mainCam.SetActive (true);
    animCam.SetActive (false);
    manager.isParked = false;
    this.gameObject.SetActive (false);
  }
}
