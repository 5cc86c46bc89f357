/*
 * Drives one waiting civilian. Each frame it measures its distance to the Player-tagged object,
 * plays a help call once by tag and range, and plays a thanks clip when the player is parked
 * close. While the gameManager's isParked is true and the player is within 10 units, a coroutine
 * plays a jump, snaps the civilian to a seat chosen by its object name, reports its tag to the
 * manager once and parents it to the player. isParked comes from DockPoints. The civilian hides
 * itself once destinationParking is set.
 */
using UnityEngine;
using System.Collections;

public class CivilainBehavior : MonoBehaviour {

  /// <summary>
  /// Assigned in the inspector; all distance checks and seat moves use it rather than transform.
  /// </summary>
  public Transform thisTransform;
  private GameObject Player;
  public float distancefromPlayer;
  public bool isSound;
  /// <summary>
  /// Guards the manager report, because the boarding coroutine can be started many times.
  /// </summary>
  public bool boarding;
  public AudioClip helpSoundFar;
  public AudioClip helpSoundNear;
  public AudioClip ThanksSound;
  public Animator myAnimator;

  /// <summary>
  /// Stays null when no object named Game Manager exists, yet Update reads it every frame.
  /// </summary>
  gameManager manager;

  void Start () {
    Player = GameObject.FindWithTag ("Player");

    if (GameObject.Find ("Game Manager")) {
      manager = GameObject.Find ("Game Manager").GetComponent<gameManager> ();
    }

    myAnimator = gameObject.GetComponent<Animator>();
    myAnimator.SetBool ("Waving", true);
    myAnimator.SetBool ("LookingAround", true);

    boarding = false;

    // Every later GetComponent<AudioSource> call plays clips through a source on this object.
    gameObject.AddComponent<AudioSource> ();
  }
  
  void Update () {
    if (Player) {
      distancefromPlayer = Vector3.Distance (Player.transform.position, thisTransform.position);

      // Female calls with helpSoundNear from 5 to 10 units, Male with helpSoundFar from 10 to 30.
      // isSound keeps the call to one play until the player leaves.
      if (distancefromPlayer <= 10 && distancefromPlayer >= 5 && gameObject.tag == "Female" && !manager.isParked && !isSound) {
        // With Sound not 1, isSound stays false, so this check repeats on every frame in range.
        if (PlayerPrefs.GetInt ("Sound") == 1) {
          GetComponent<AudioSource> ().clip = helpSoundNear;
          GetComponent<AudioSource> ().Play ();
          isSound = true;
        }
      }

      else if (distancefromPlayer <= 30 && distancefromPlayer >= 10 && gameObject.tag == "Male" && !manager.isParked && !isSound) {
        if (PlayerPrefs.GetInt ("Sound") == 1) {
          GetComponent<AudioSource> ().clip = helpSoundFar;
          GetComponent<AudioSource> ().Play ();
          isSound = true;
        }        
      }

      else if (distancefromPlayer >= 35 && !manager.isParked && isSound) {
        isSound = false;
      }

      else if (distancefromPlayer < 4 && manager.isParked && isSound) {
        if (PlayerPrefs.GetInt ("Sound") == 1) {
          GetComponent<AudioSource> ().clip = ThanksSound;
          GetComponent<AudioSource> ().Play ();
          isSound = false;
        }
      }

      // Holds on every parked frame within 10 units, starting a fresh CivilionAI each time.
      if (distancefromPlayer <= 10 && manager.isParked) {
        CivilionAIFunction ();
      } 

      // Set by FinalPoint on reaching the destination.
      if (manager.destinationParking) {
        gameObject.SetActive (false);
      }     

    } 
  }
  
  void CivilionAIFunction(){
    StartCoroutine (CivilionAI ());
  }

  IEnumerator CivilionAI (){

    myAnimator.SetBool ("Waving", false);
    myAnimator.SetBool ("LookingAround", false);
    myAnimator.SetBool ("Jump", true);

    // Runs once per coroutine, a single frame's step: 0.5 times 0.02 s is 0.01 units.
    thisTransform.position += thisTransform.forward * 0.5f *Time.deltaTime;
    yield return new WaitForSeconds (1.4f);

    // Snaps to the seat after the 1.4 s jump.
    CiviliansSittingInBoat ();

    yield return new WaitForSeconds (0.5f);   

    if (!boarding) {
      // Send the civilian tagname to the gameManager
      manager.CivilianStatus (gameObject.tag);      
      boarding = true;
    }

    // Parenting makes the civilian ride along with the player.
    this.transform.parent = Player.transform;  
    myAnimator.SetBool ("Sitting", true);  

    // Jump is cleared only after Sitting is set.
    yield return new WaitForSeconds (0.1f);
    myAnimator.SetBool ("Jump", false);
  }

  /// <summary>
  /// Maps each object name to a seat point; an unlisted name keeps its place. Male03 takes Point4
  /// and Male04 takes Point3.
  /// </summary>
  void CiviliansSittingInBoat() {
    if (gameObject.name == "Female_Civilian01") {
      thisTransform.position = GameObject.Find ("Civilian_FemalePoint1").transform.position;
      thisTransform.rotation = GameObject.Find ("Civilian_FemalePoint1").transform.rotation;
    }

    else if (gameObject.name == "Female_Civilian02") {
      thisTransform.position = GameObject.Find ("Civilian_FemalePoint2").transform.position;
      thisTransform.rotation = GameObject.Find ("Civilian_FemalePoint2").transform.rotation;  
    }

    else if (gameObject.name == "Male01") {
      thisTransform.position = GameObject.Find ("Civilian_MalePoint1").transform.position;
      thisTransform.rotation = GameObject.Find ("Civilian_MalePoint1").transform.rotation;  
    }

    else if (gameObject.name == "Male02") {
      thisTransform.position = GameObject.Find ("Civilian_MalePoint2").transform.position;
      thisTransform.rotation = GameObject.Find ("Civilian_MalePoint2").transform.rotation;  
    } 

    else if (gameObject.name == "Male03") {
      thisTransform.position = GameObject.Find ("Civilian_MalePoint4").transform.position;
      thisTransform.rotation = GameObject.Find ("Civilian_MalePoint4").transform.rotation;  
    }  

    else if (gameObject.name == "Male04") {
      thisTransform.position = GameObject.Find ("Civilian_MalePoint3").transform.position;
      thisTransform.rotation = GameObject.Find ("Civilian_MalePoint3").transform.rotation;  
    }

    else if (gameObject.name == "Male05") {
      thisTransform.position = GameObject.Find ("Civilian_MalePoint5").transform.position;
      thisTransform.rotation = GameObject.Find ("Civilian_MalePoint5").transform.rotation;  
    } 
  }
}
