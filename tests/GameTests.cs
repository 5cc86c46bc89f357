using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The level is static, so the tests run one at a time, each on an empty level.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class GameTests {
  public GameTests () {
    Engine.Reset ();
    PlayerPrefs.DeleteAll ();
  }

  static GameObject Make (string name, float z = 0, string tag = "Untagged") {
    var o = new GameObject (name) { tag = tag };
    o.transform.position = new Vector3 (0, 0, z);
    return o;
  }

  static gameManager Manager () => Make ("Game Manager").AddComponent<gameManager> ();

  /// <summary>
  /// The Animator is added before the script because AddComponent calls Awake at once on a live
  /// object, so the Animator is already there if Awake looks it up.
  /// </summary>
  static CivilainBehavior Civilian (string name, string tag, float z) {
    var o = Make (name, z, tag);
    o.AddComponent<Animator> ();
    var c = o.AddComponent<CivilainBehavior> ();
    c.thisTransform = o.transform;
    c.helpSoundNear = new AudioClip ("help");
    c.helpSoundFar = new AudioClip ("far");
    c.ThanksSound = new AudioClip ("thanks");
    return c;
  }

  static void Near (Vector3 expected, Vector3 actual) => Assert.True (Vector3.Distance (expected, actual) < 0.05f, $"{expected} != {actual}");

  static AudioClip Playing (Component c) => c.GetComponent<AudioSource> ().isPlaying ? c.GetComponent<AudioSource> ().clip : null;

  [Fact]
  public void CameraTakesTaggedTargetAndEndsBehindIt () {
    var target = Make ("Civilian", 0, "FollowCivilian").transform;
    target.position = new Vector3 (0, 2, 0);
    target.rotation = Quaternion.Euler (0, 90, 0);
    var cam = Make ("Camera", -10).AddComponent<CamFollow> ();
    // 10 s is 600 frames. The camera's target is never set here, so the Same check proves the
    // script found the object tagged FollowCivilian.
    Engine.Run (10);
    Assert.Same (target, cam.target);
    // The target stands at (0, 2, 0) facing +x after the 90 degree yaw, so (-10, 7, 0) is 10 units
    // behind it and 5 above.
    Near (new Vector3 (-10, 7, 0), cam.transform.position);
    // Stepping the camera-to-target distance along the camera's forward must land on the target,
    // which shows the camera is looking at it.
    Near (target.position, cam.transform.position + cam.transform.forward * Vector3.Distance (cam.transform.position, target.position));
  }

  [Fact]
  public void CiviliansCallForHelpInTheirBands () {
    PlayerPrefs.SetInt ("Sound", 1);
    Manager ();
    var player = Make ("Boat", 40, "Player").transform;
    CivilainBehavior female = Civilian ("Female_Civilian01", "Female", 0), male = Civilian ("Male01", "Male", 0);
    // Stops both sources first, so only sounds started along this path count. The ?. covers a
    // civilian with no AudioSource yet. Each z is one frame, and the result is the female's clip
    // name, a space, then the male's.
    string Calls (params float[] path) {
      female.GetComponent<AudioSource> ()?.Stop ();
      male.GetComponent<AudioSource> ()?.Stop ();
      foreach (var z in path) {
        player.position = new Vector3 (0, 0, z);
        Engine.Run (Time.deltaTime);
      }
      return $"{Playing (female)?.name} {Playing (male)?.name}";
    }
    // Both civilians stand at z 0. " far" means the female stays silent and the male plays his far
    // clip.
    Assert.Equal (" far", Calls (40, 20));
    Assert.Equal ("help ", Calls (8, 20));
    Assert.Equal ("help ", Calls (40, 7));
    PlayerPrefs.SetInt ("Sound", 0);
    // With "Sound" at 0, the same kind of path leaves both silent.
    Assert.Equal (" ", Calls (40, 20, 7));
  }

  [Fact]
  public void ParkedCivilianBoardsTakesItsSeatAndRides () {
    PlayerPrefs.SetInt ("Sound", 1);
    var manager = Manager ();
    var boat = Make ("Boat", 0, "Player").transform;
    var seat = Make ("Civilian_MalePoint4", -1).transform;
    seat.parent = boat;
    Make ("Civilian_MalePoint3", 1).transform.parent = boat;
    var civilian = Civilian ("Male03", "Male", 20);
    // The first frames run Start. The boat is then put 8 units from the civilian at z 20 and the
    // parking flag is raised by hand.
    Engine.Run (0.1f);
    boat.position = new Vector3 (0, 0, 12);
    manager.isParked = true;
    Engine.Run (0.1f);
    Assert.True (civilian.myAnimator.GetBool ("Jump"));
    Engine.Run (2);
    Near (seat.position, civilian.transform.position);
    Assert.True (civilian.myAnimator.GetBool ("Sitting"));
    Assert.Equal ("thanks", Playing (civilian)?.name);
    manager.isParked = false;
    Engine.Run (2);
    Assert.Equal (1, manager.maleCivilians);
    // The boat is moved without running a frame, so the civilian can only follow through the
    // transform parent chain. This check shows it is attached to the boat side.
    boat.position = new Vector3 (5, 0, 30);
    Near (seat.position, civilian.transform.position);
  }

  [Fact]
  public void DockParksPaysOnceThenRestores () {
    var manager = Manager ();
    manager.moveSound = new AudioClip ("move");
    var player = Make ("Boat Collider", 0, "PlayerCollider");
    // A default radius of 0.5 against the dock's 0.5 trigger means they touch while the centres
    // are at most 1 apart.
    player.AddComponent<SphereCollider> ();
    var dock = Make ("Dock");
    dock.AddComponent<SphereCollider> ().isTrigger = true;
    var points = dock.AddComponent<DockPoints> ();
    GameObject hud = points.Hud = Make ("HUD"), exit = points.exitPoint = Make ("Exit"), main = points.mainCam = Make ("Main Camera");
    var anim = points.animCam = Make ("Anim Camera");
    anim.SetActive (false);
    var text = points.ParkingText = Make ("ParkingText").AddComponent<Text> ();
    text.gameObject.SetActive (false);
    // This first frame also runs the manager's Start, which adds the AudioSource that Playing
    // reads. "Sound" is still 0, so nothing plays.
    Engine.Run (Time.deltaTime);
    Assert.Null (Playing (manager));
    // Moving 10 units away ends the touch, so coming back gives a fresh OnTriggerEnter, this time
    // with sound on.
    player.transform.position = new Vector3 (0, 0, 10);
    Engine.Run (Time.deltaTime);
    PlayerPrefs.SetInt ("Sound", 1);
    player.transform.position = new Vector3 (0, 0, 0);
    Engine.Run (2.9f);
    Assert.Equal (manager.moveSound, Playing (manager));
    Assert.False (manager.isParked);
    Engine.Run (0.2f);
    Assert.True (text.gameObject.activeSelf && anim.activeSelf && manager.isParked);
    Assert.False (hud.activeSelf || main.activeSelf || exit.activeSelf);
    Assert.Equal ((25, 1), (manager.score, manager.parkings));
    // Staying put for 3.4 s more must not pay again. The dock also ends inactive, which takes its
    // collider out of the trigger checks.
    Engine.Run (3.4f);
    Assert.Equal ((25, 1), (manager.score, manager.parkings));
    Assert.True (hud.activeSelf && main.activeSelf);
    Assert.False (text.gameObject.activeSelf || anim.activeSelf || manager.isParked || dock.activeSelf);
  }

  [Fact]
  public void FinalDockRescuesEndsAndHidesCivilians () {
    var manager = Manager ();
    Make ("Boat", 0, "Player");
    Make ("Boat Collider", 0, "PlayerCollider").AddComponent<SphereCollider> ();
    var dock = Make ("Final Dock");
    dock.AddComponent<SphereCollider> ().isTrigger = true;
    dock.AddComponent<FinalPoint> ();
    var civilian = Civilian ("Female_Civilian01", "Female", 50);
    // Counts one female and one male by hand. UnboardingCivilians adds both to rescued and zeroes
    // them, which gives the expected 2, 0 and 0.
    manager.CivilianStatus ("Female");
    manager.CivilianStatus ("Male");
    // Both colliders sit at the origin, so the boat touches the final dock from the first frame.
    // The end comes between 2.9 s and 3.9 s.
    Engine.Run (2.9f);
    Assert.False (manager.destinationParking || manager.finished);
    Engine.Run (1);
    Assert.True (manager.destinationParking && manager.finished);
    Assert.Equal ((2, 0, 0, 50), (manager.rescued, manager.femaleCivilians, manager.maleCivilians, manager.score));
    Assert.False (civilian.gameObject.activeSelf);
  }

  [Fact]
  public void MusicFollowsTheSoundSetting () {
    bool Plays () {
      Engine.Reset ();
      var music = Make ("Music").AddComponent<AudioSource> ();
      music.clip = new AudioClip ("music");
      music.enabled = false;
      music.gameObject.AddComponent<GameMusicONOFF> ();
      Engine.Run (Time.deltaTime);
      return music.isPlaying;
    }
    Assert.True (Plays ());
    // The constructor cleared the settings, so the 1 here was stored by the script itself.
    Assert.Equal (1, PlayerPrefs.GetInt ("Sound"));
    PlayerPrefs.SetInt ("Sound", 0);
    Assert.False (Plays ());
  }

  [Fact]
  public void AiBoatGoesRoundItsWaypoints () {
    var boat = Make ("AI Boat").AddComponent<MovetoWayPoint> ();
    boat.wayPoints = new [] { Make ("WayPoint1", 10), Make ("WayPoint2", 10) };
    boat.wayPoints[1].transform.position = new Vector3 (10, 0, 10);
    boat.Stop = 1;
    Engine.Run (1);
    // WayPoint1 is at (0, 0, 10), so (0, 0, 3) after one second is three units along the way
    // there. Later x goes past 1 toward WayPoint2 at (10, 0, 10) and then back under 5.
    Near (new Vector3 (0, 0, 3), boat.transform.position);
    Engine.Run (3.5f);
    Assert.True (boat.transform.position.x > 1);
    Engine.Run (4);
    Assert.True (boat.transform.position.x < 5);
  }
}
