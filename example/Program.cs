// Plays Unity's part for the scripts in src/, on the stand-in of stubs/: builds a scene in code,
// sets the serialized fields as the Inspector would, sends the messages that Unity sends and
// prints what the scripts computed.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using static DragonAnimationCotroller;

var soundObject = new GameObject("SoundManager");
var sounds = soundObject.AddComponent<SoundManager>();
// Both loops get their own AudioSource, so the output below can tell the run sound from the walk
// sound.
sounds.runSound = soundObject.AddComponent<AudioSource>();
sounds.walkSound = soundObject.AddComponent<AudioSource>();
var gameManagerObject = new GameObject("GameManager");
gameManagerObject.AddComponent<GameManager>().fireBreathSound = gameManagerObject.AddComponent<AudioSource>();
// The tag marks this object as ground for the fence hit further down. Its Collider makes the
// stub's Physics.Raycast treat it as level ground at height 0.
var ground = new GameObject("ground") { tag = "ground" };
ground.AddComponent<Collider>();

var dragon = new GameObject("dragon");
var dragonAnimation = dragon.AddComponent<DragonAnimationCotroller>();
var animator = dragonAnimation.DragonAnimatior = dragon.AddComponent<Animator>();
dragon.transform.position = new Vector3(0f, 5f, 0f);
// Builds one aim marker for each isChild value, so both modes run under the same dragon. Each
// marker has a MeshRenderer child whose enabled flag is printed every frame.
var markers = new[] { true, false }.Select(isChild =>
{
    var marker = new GameObject(isChild ? "aim kept as child" : "aim detached");
    // Parenting keeps the world pose: the marker, created at the origin, gets local position (0,
    // -5, 0) under the dragon at height 5.
    marker.transform.parent = dragon.transform;
    // isChild is filled before any Awake is sent, as serialized values are in Unity.
    Serialize(marker.AddComponent<AimReticleController>(), "isChild", isChild);
    var mesh = new GameObject("aim mesh");
    mesh.AddComponent<MeshRenderer>();
    mesh.transform.parent = marker.transform;
    return marker;
}).ToArray();
var fence = new GameObject("fence");
fence.AddComponent<FenceController>();
var characters = new[] { new GameObject("Dragon1"), new GameObject("Dragon2") };
foreach (var character in characters)
    Serialize(character.AddComponent<SelectionMenuPlayerController>(), "fireBreath", character.AddComponent<ParticleSystem>());
new GameObject("PlayerSelectionMenu") { tag = "PlayerSelectionMenu" };

// Every object gets Awake before any gets Start, as in Unity, so both managers have set Instance
// before any Start runs. ground and the menu object hold no MonoBehaviour and are left out.
GameObject[] scene = { soundObject, gameManagerObject, dragon, markers[0], markers[1], fence, characters[0], characters[1] };
foreach (var message in new[] { "Awake", "Start" })
    foreach (var sceneObject in scene)
        sceneObject.SendMessage(message);

for (var frame = 1; frame <= 3; frame++)
{
    // Each frame the dragon climbs 10 units, moves 2 along z and turns 30 degrees more. Frame 1 is
    // at (0, 15, 2) facing yaw 30; frame 3 is at (0, 35, 6) facing yaw 90.
    dragon.transform.position = new Vector3(0f, 5f + 10f * frame, 2f * frame);
    dragon.transform.localEulerAngles = new Vector3(0f, 30f * frame, 0f);
    foreach (var marker in markers)
        marker.SendMessage("LateUpdate");
    Console.WriteLine($"frame {frame}: dragon {dragon.transform.position} facing {dragon.transform.eulerAngles}");
    foreach (var marker in markers)
        Console.WriteLine($"  {marker.name} at {marker.transform.position}, mesh shown {marker.GetComponentInChildren<MeshRenderer>().enabled}");
}

// Keeps only the names whose bool is true; a name never set reads false in the stub's Animator.
string Flags(params string[] names) => string.Join(" ", names.Where(animator.GetBool));
string[] moveFlags = { "Idle", "Walk", "fly", "hitTheGround" };
string[] entryFlags = { "Walk", "Run", "fly", "IsRevive", "death" };
// The tests expect fly to start the run sound, walk to start the walk sound and idle to stop both.
foreach (var state in new[] { AnimStates.walk, AnimStates.fly, AnimStates.idle, AnimStates.fallToGround })
{
    dragonAnimation.DragonAimation = state;
    dragonAnimation.ChnageAnimation();
    Console.WriteLine($"{state}: flags [{Flags(moveFlags)}], run sound {sounds.runSound.isPlaying}, walk sound {sounds.walkSound.isPlaying}");
}
// The tests expect this to clear the movement flags and the hitTheGround trigger, and to leave
// landing and firebreath set.
dragonAnimation.resetAllstates();
Console.WriteLine($"resetAllstates: flags [{Flags(moveFlags)}]");

// HorseIndex 2 is the third character, whose value is Item3Jump; the tests expect speed 2 for a
// value of 10.
Constants.HorseIndex = 2;
UserPrefs.Item3Jump = 10;
dragon.SendMessage("setBreathSpeed");
Console.WriteLine($"setBreathSpeed (HorseIndex 2, Item3Jump 10): speed {animator.speed}");
dragon.SendMessage("setDefaultSpeed");
Console.WriteLine($"setDefaultSpeed: speed {animator.speed}");

// All entry flags start true, so the prints show what each state entry clears. The tests expect
// enemyAttack to clear only Walk and Run, and death to survive DeathUndo.
foreach (var flag in entryFlags)
    animator.SetBool(flag, true);
new enemyAttack().OnStateEnter(animator, default, 0);
Console.WriteLine($"after enemyAttack: flags [{Flags(entryFlags)}]");
new DeathUndo().OnStateEnter(animator, default, 0);
Console.WriteLine($"after DeathUndo: flags [{Flags(entryFlags)}]");

// The ground-tagged hit comes first. The tests expect it to add no Rigidbody, and the fireball to
// add one with mass 0.0000001.
foreach (var other in new[] { ground, new GameObject("fireball") })
{
    fence.SendMessage("OnCollisionEnter", new Collision(other));
    var body = fence.GetComponent<Rigidbody>();
    // A missing Rigidbody comes back as null, which the Object bool conversion reads as false.
    Console.WriteLine($"fence hit by {other.name}: rigidbody {(body ? "mass " + body.mass : "none")}");
}

// With the zero-based index at 1, Dragon2 is the current character. The tests expect both
// characters to play particles and only Dragon2 to start the sound.
Constants.HorseIndex = 1;
foreach (var character in characters)
{
    character.SendMessage("throwFireBreath");
    Console.WriteLine($"{character.name} throwFireBreath: fire-breath sound {GameManager.Instance.fireBreathSound.isPlaying}, particles {character.GetComponent<ParticleSystem>().isPlaying}");
}

// Sets a private serialized field, as the Inspector does.
static void Serialize(object component, string field, object value) =>
    component.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(component, value);
