using UnityEngine;

/// <summary>
/// The last dock. After 3 s inside it, civilians unboard, the game ends and 50 points are awarded,
/// once only.
/// </summary>
public class FinalPoint : MonoBehaviour {

  public float dockTime = 3f;
  public bool isTimeUp, isUnboarding;

  gameManager manager;

  void Start () {
    isTimeUp = false;
    manager = GameObject.Find ("Game Manager").GetComponent<gameManager> ();
  }
  
  void Update () {

  }

  void OnTriggerStay(Collider other){
    if (other.gameObject.tag == "PlayerCollider") {
      dockTime -= Time.deltaTime;     
      if (dockTime < 0 && !isTimeUp) {
        isTimeUp = true;   
        isUnboarding = true;
        // Set before the messages are sent; civilians check this flag each frame and hide
        // themselves.
        manager.destinationParking = true;

        // Send the Civilians unboarding message
        GameObject.Find ("Game Manager").SendMessage ("UnboardingCivilians");
        // Send the game end message if game finishes
        GameObject.Find ("Game Manager").SendMessage ("DestinationParking", 1);
        // Send the value for Score to GameManager
        GameObject.Find ("Game Manager").SendMessage ("ScoreManager", 50);        
      }     
    }
  }
}
