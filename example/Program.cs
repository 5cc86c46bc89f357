// Plays the engine's part: builds one level in code from the game's scripts on the Unity stand-in,
// steers the player's boat and runs the frames, printing what the scripts did.
using System;
using UnityEngine;
using UnityEngine.UI;

GameObject Make (string name, float x, float z, string tag = "Untagged", Transform parent = null) {
  var o = new GameObject (name) { tag = tag };
  o.transform.position = new Vector3 (x, 0, z);
  o.transform.parent = parent;
  return o;
}

void Collide (GameObject o, float radius, bool trigger) {
  var c = o.AddComponent<SphereCollider> ();
  c.radius = radius;
  c.isTrigger = trigger;
}

// AddComponent calls Awake at once, but Start waits for the first Engine.Run frame. The manager's
// AudioSource, read once the dock is reached, is added in that Start.
var manager = Make ("Game Manager", 0, 0).AddComponent<gameManager> ();
manager.moveSound = new AudioClip ("move");
var music = Make ("Music", 0, 0).AddComponent<AudioSource> ();
music.clip = new AudioClip ("music");
music.gameObject.AddComponent<GameMusicONOFF> ();

var boat = Make ("Boat", 0, 0, "Player").transform;
// The radius 1 collider on the boat touches the dock's radius 3 trigger at z 40 once the boat
// reaches z 36, since 40 - 36 = 1 + 3.
Collide (Make ("Boat Collider", 0, 0, "PlayerCollider", boat), 1, false);
// The order must match civilians below, because the seated check pairs civilians[i] with seats[i].
var seats = new [] { Make ("Civilian_FemalePoint1", 0.5f, -1, parent: boat).transform, Make ("Civilian_MalePoint1", -0.5f, -1, parent: boat).transform };

var mainCam = Make ("Main Camera", 0, -10);
mainCam.AddComponent<CamFollow> ().target = boat;
var animCam = Make ("Anim Camera", 10, 40);
// Inactive objects are skipped by Find, and their scripts neither start nor update.
animCam.SetActive (false);
var hud = Make ("HUD", 0, 0);
var parkingText = Make ("ParkingText", 0, 0).AddComponent<Text> ();
parkingText.gameObject.SetActive (false);

var dock = Make ("Dock", 0, 40);
Collide (dock, 3, true);
var points = dock.AddComponent<DockPoints> ();
points.Hud = hud;
points.exitPoint = Make ("Exit Point", 0, 45);
points.mainCam = mainCam;
points.animCam = animCam;
points.ParkingText = parkingText;

CivilainBehavior Civilian (string name, string tag, float x, float z) {
  var o = Make (name, x, z, tag);
  o.AddComponent<Animator> ();
  var c = o.AddComponent<CivilainBehavior> ();
  c.thisTransform = o.transform;
  c.helpSoundNear = new AudioClip (name + " help");
  c.helpSoundFar = new AudioClip (name + " far help");
  c.ThanksSound = new AudioClip (name + " thanks");
  return c;
}
var civilians = new [] { Civilian ("Female_Civilian01", "Female", 6, 40), Civilian ("Male01", "Male", -8, 44) };

var final = Make ("Final Dock", 0, 100);
Collide (final, 3, true);
final.AddComponent<FinalPoint> ();

var ai = Make ("AI Boat", 20, 0).AddComponent<MovetoWayPoint> ();
ai.wayPoints = new [] { Make ("WayPoint1", 20, 20), Make ("WayPoint2", 40, 20), Make ("WayPoint3", 40, 0) };
ai.Stop = 1;

// The player steers straight ahead at 10 units a second until the boat reaches z.
void Sail (float z) {
  // Each pass is one frame of 1/60 s moving 1/6 of a unit. Reaching 40 from 0 takes about 240
  // frames and can overshoot by up to 1/6.
  while (boat.position.z < z) {
    boat.position += Vector3.forward * (10 * Time.deltaTime);
    Engine.Run (Time.deltaTime);
  }
}

void Civilians (string stage) {
  for (int i = 0; i < civilians.Length; i++) {
    var c = civilians[i];
    Console.WriteLine ($"{stage}: {c.gameObject.name} at {c.transform.position}, last sound {c.GetComponent<AudioSource> ().clip?.name}, seated " +
      $"{Vector3.Distance (c.transform.position, seats[i].position) < 0.01f}, riding on the boat {c.transform.parent == boat}, shown {c.gameObject.activeSelf}");
  }
}

Sail (40);
Civilians ("Approach");
Console.WriteLine ($"Dock entered: move sound {manager.GetComponent<AudioSource> ().clip?.name}, playing {manager.GetComponent<AudioSource> ().isPlaying}");
// Runs are rounded to whole frames, so 3.1 s is 186 frames with the boat inside the dock's
// trigger.
Engine.Run (3.1f);
Console.WriteLine ($"Parked: {manager.isParked}, ParkingText shown {parkingText.gameObject.activeSelf}, anim camera on {animCam.activeSelf}, " +
  $"main camera on {mainCam.activeSelf}, HUD shown {hud.activeSelf}, score {manager.score}, parkings {manager.parkings}");
Engine.Run (3.5f);
Console.WriteLine ($"Shot over: parked {manager.isParked}, anim camera on {animCam.activeSelf}, HUD shown {hud.activeSelf}, dock on {dock.activeSelf}");
// The final dock's radius 3 trigger at z 100 is reached from z 96.
Sail (100);
Civilians ("Sailed to the final dock");
Console.WriteLine ($"On board: {manager.femaleCivilians} female, {manager.maleCivilians} male");
Engine.Run (3.1f);
Civilians ("End");
Console.WriteLine ($"End: score {manager.score}, parkings {manager.parkings}, rescued {manager.rescued}, finished {manager.finished}, on board {manager.femaleCivilians + manager.maleCivilians}");
Console.WriteLine ($"Main camera at {mainCam.transform.position} behind the boat at {boat.position}; AI boat at {ai.transform.position}; music playing {music.isPlaying}");
