/*
 * Writes the default Sound of 1 on first launch, then Start plays or stops this object's music by
 * that pref. Awake runs before Start, so the default exists first.
 */
using UnityEngine;

public class GameMusicONOFF : MonoBehaviour {

	void Awake () {

    if (PlayerPrefs.GetInt ("Sound Start First") == 0) {
      // Setting the default sound for the game in the PlayerPrefs      
      PlayerPrefs.SetInt ("Sound", 1);    
      PlayerPrefs.SetInt ("Sound Start First", 1);
    }    
	}

  void Start () {

    if (PlayerPrefs.GetInt ("Sound") == 1) {
      GetComponent<AudioSource> ().enabled = true;            
      MusicOn();  
    } else if (PlayerPrefs.GetInt ("Sound") == 0) {
      MusicOff();
    }
  }

  void MusicOn() {
    GetComponent<AudioSource> ().Play ();
  }

  void MusicOff() {
    GetComponent<AudioSource> ().Stop ();
  }    
}
