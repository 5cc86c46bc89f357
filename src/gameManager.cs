using UnityEngine;

/// <summary>
/// Keeps the game's figures: the docks and civilians report parkings, score, boarding and the end
/// to the object named "Game Manager".
/// </summary>
public class gameManager : MonoBehaviour {

  public bool isParked;
  public bool destinationParking;
  public AudioClip moveSound;
  public int score, parkings, femaleCivilians, maleCivilians, rescued;
  public bool finished;

  void Start () {
    gameObject.AddComponent<AudioSource> ();
  }

  public void PlaymoveSound () {
    if (PlayerPrefs.GetInt ("Sound") == 1) {
      GetComponent<AudioSource> ().clip = moveSound;
      GetComponent<AudioSource> ().Play ();
    }
  }

  public void CivilianStatus (string tag) {
    if (tag == "Female") {
      femaleCivilians++;
    } else if (tag == "Male") {
      maleCivilians++;
    }
  }

  void Parking (int value) {
    parkings += value;
  }

  void ScoreManager (int value) {
    score += value;
  }

  void UnboardingCivilians () {
    rescued += femaleCivilians + maleCivilians;
    femaleCivilians = 0;
    maleCivilians = 0;
  }

  void DestinationParking (int value) {
    finished = value == 1;
  }
}
