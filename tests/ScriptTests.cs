/*
 * Checks the src scripts against the stub engine with xUnit. Each test builds its own objects,
 * fills private serialized fields through reflection, and sends Awake, Start, LateUpdate or event
 * messages by name in the order Unity would. The stub's scene list, SingeltonBase.Instance,
 * Constants.HorseIndex and UserPrefs are static and outlive a test. So tests that read them set
 * them first: BuildDragon wakes a fresh SoundManager, and the fire-breath test wakes a fresh
 * GameManager and sets HorseIndex itself.
 */
using System.Reflection;
using UnityEngine;
using Xunit;
using static DragonAnimationCotroller;

// The scripts share static state (Instance, HorseIndex, the scene's objects).
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class ScriptTests
{
    // A private serialized field, as the Inspector sets it.
    static FieldInfo Field(object component, string name) =>
        component.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic);

    // A dragon 5 units up with the aim marker as its child and a MeshRenderer below the marker.
    static (Transform dragon, Transform marker) BuildAim(bool isChild)
    {
        var dragon = new GameObject("dragon").transform;
        // The dragon is placed before parenting, so the marker, created at the origin, keeps that
        // world pose and gets local position (0, -5, 0).
        dragon.position = new Vector3(0f, 5f, 0f);
        var marker = new GameObject("aim");
        marker.transform.parent = dragon;
        var mesh = new GameObject("mesh");
        mesh.AddComponent<MeshRenderer>();
        mesh.transform.parent = marker.transform;
        var aim = marker.AddComponent<AimReticleController>();
        Field(aim, "isChild").SetValue(aim, isChild);
        // Awake is sent only after isChild is filled, the same order Unity uses for serialized
        // fields.
        marker.SendMessage("Awake");
        return (dragon, marker.transform);
    }

    static (DragonAnimationCotroller dragon, Animator animator, SoundManager sounds) BuildDragon()
    {
        var soundObject = new GameObject("SoundManager");
        var sounds = soundObject.AddComponent<SoundManager>();
        sounds.runSound = soundObject.AddComponent<AudioSource>();
        sounds.walkSound = soundObject.AddComponent<AudioSource>();
        // Awake makes this SoundManager the static Instance, replacing one left by an earlier
        // test.
        soundObject.SendMessage("Awake");
        var dragonObject = new GameObject("dragon");
        var dragon = dragonObject.AddComponent<DragonAnimationCotroller>();
        dragon.DragonAnimatior = dragonObject.AddComponent<Animator>();
        // Only Start is sent to the dragon; the idle check at the start of the ChnageAnimation
        // test depends on it.
        dragonObject.SendMessage("Start");
        return (dragon, dragon.DragonAnimatior, sounds);
    }

    [Fact]
    public void DetachedMarkerSitsTwoUnitsAheadOfTheTurnedDragon()
    {
        var (dragon, marker) = BuildAim(isChild: false);
        // Yaw 90 turns forward from +Z to +X, so two units ahead of (1, 5, 1) is x 3 with z
        // unchanged at 1.
        dragon.localEulerAngles = new Vector3(0f, 90f, 0f);
        dragon.position = new Vector3(1f, 5f, 1f);
        marker.gameObject.SendMessage("LateUpdate");
        // After its LateUpdate, the detached marker has no parent.
        Assert.Null(marker.parent);
        Assert.Equal(3f, marker.position.x, 3);
        Assert.Equal(1f, marker.position.z, 3);
    }

    [Fact]
    public void ChildMarkerKeepsTheClampedDistanceLevelAndOneUnitAboveTheGround()
    {
        // The stub's Physics.Raycast treats this Collider as level ground at height 0; the object
        // stays in the static scene after the test.
        new GameObject("ground").AddComponent<Collider>();
        var (dragon, marker) = BuildAim(isChild: true);
        // At height 35 the test expects the local distance to clamp at 30, and the marker to sit
        // at world height 1, one unit above the ground.
        dragon.position = new Vector3(0f, 35f, 0f);
        marker.gameObject.SendMessage("LateUpdate");
        Assert.Equal(30f, marker.localPosition.z, 3);
        Assert.Equal(1f, marker.position.y, 3);
        var mesh = marker.GetComponentInChildren<MeshRenderer>();
        Assert.True(mesh.enabled);

        // Out of the ray's reach the mesh hides, and shows again once ground is hit.
        dragon.position = new Vector3(0f, 300f, 0f);
        marker.gameObject.SendMessage("LateUpdate");
        Assert.False(mesh.enabled);

        dragon.position = new Vector3(0f, 7f, 0f);
        // The dragon is low and rolled 20 degrees, yet the test expects a distance of 10 and the
        // marker's up to stay world up (y 1).
        dragon.localEulerAngles = new Vector3(0f, 0f, 20f);
        marker.gameObject.SendMessage("LateUpdate");
        Assert.Equal(10f, marker.localPosition.z, 3);
        Assert.Equal(1f, marker.up.y, 3);
        Assert.True(mesh.enabled);
    }

    [Fact]
    public void ChnageAnimationSetsTheStateAndStartsOrStopsTheLoopSounds()
    {
        var (dragon, animator, sounds) = BuildDragon();
        // Start leaves the dragon in idle.
        Assert.Equal(AnimStates.idle, dragon.DragonAimation);
        bool Change(AnimStates state, string flag)
        {
            dragon.DragonAimation = state;
            dragon.ChnageAnimation();
            return animator.GetBool(flag);
        }
        Assert.True(Change(AnimStates.fly, "fly") && sounds.runSound.isPlaying);
        Assert.True(Change(AnimStates.walk, "Walk") && sounds.walkSound.isPlaying);
        Assert.True(Change(AnimStates.idle, "Idle"));
        // Switching to idle stops both loops, even though each was started by an earlier change.
        Assert.False(sounds.runSound.isPlaying || sounds.walkSound.isPlaying);
        Assert.True(Change(AnimStates.fallToGround, "hitTheGround"));
    }

    [Fact]
    public void ResetAllstatesClearsItsFlagsAndTheTriggerOnly()
    {
        var (dragon, animator, _) = BuildDragon();
        // These flags must be cleared; landing and firebreath are set too, but are expected to
        // stay set.
        string[] cleared = { "Idle", "fly", "Takeoff", "glide", "Walk", "flyClawAttack", "IsRevive", "deathAirToFall", "death" };
        foreach (var flag in cleared)
            animator.SetBool(flag, true);
        animator.SetBool("landing", true);
        animator.SetBool("firebreath", true);
        // The stub stores triggers in the same dictionary as bools, so GetBool can read whether
        // the trigger was reset.
        animator.SetTrigger("hitTheGround");
        dragon.resetAllstates();
        foreach (var flag in cleared)
            Assert.False(animator.GetBool(flag), flag);
        Assert.False(animator.GetBool("hitTheGround"));
        Assert.True(animator.GetBool("landing") && animator.GetBool("firebreath"));
    }

    [Fact]
    public void BreathSpeedFollowsTheSelectedItemUntilTheDefaultIsRestored()
    {
        var (dragon, animator, _) = BuildDragon();
        // HorseIndex 2 selects Item3Jump; the test expects speed 2 for the value 10.
        Constants.HorseIndex = 2;
        UserPrefs.Item3Jump = 10;
        dragon.gameObject.SendMessage("setBreathSpeed");
        Assert.Equal(2f, animator.speed);
        // Index 5 lies outside 0 to 4, and the speed is expected to stay at 2.
        Constants.HorseIndex = 5;
        dragon.gameObject.SendMessage("setBreathSpeed");
        Assert.Equal(2f, animator.speed);
        dragon.gameObject.SendMessage("setDefaultSpeed");
        Assert.Equal(1f, animator.speed);
    }

    [Fact]
    public void StateEntriesClearTheirFlagsAndLeaveOthers()
    {
        var animator = new GameObject("enemy").AddComponent<Animator>();
        string[] deathUndoFlags = { "Walk", "fly", "firebreath", "glide", "Takeoff", "landing", "WalkBeakAttack", "jumpClawsAttack", "landBreath1", "landBreath2", "IsRevive" };
        foreach (var flag in deathUndoFlags)
            animator.SetBool(flag, true);
        // Run and death are set apart from the DeathUndo list, so the test can check which flags
        // outlive each entry.
        animator.SetBool("Run", true);
        animator.SetBool("death", true);
        // enemyAttack is expected to clear Walk and Run while fly stays set.
        new enemyAttack().OnStateEnter(animator, default, 0);
        Assert.False(animator.GetBool("Walk") || animator.GetBool("Run"));
        Assert.True(animator.GetBool("fly"));
        new DeathUndo().OnStateEnter(animator, default, 0);
        foreach (var flag in deathUndoFlags)
            Assert.False(animator.GetBool(flag), flag);
        Assert.True(animator.GetBool("death"));
    }

    [Fact]
    public void FenceGetsOneFeatherlightRigidbodyFromTheFirstHitOffTheGround()
    {
        var fence = new GameObject("fence");
        var controller = fence.AddComponent<FenceController>();
        // This ground-tagged hit is expected to add no Rigidbody; the object has no Collider, so
        // no raycast can hit it.
        fence.SendMessage("OnCollisionEnter", new Collision(new GameObject("ground") { tag = "ground" }));
        Assert.Null(fence.GetComponent<Rigidbody>());
        fence.SendMessage("OnCollisionEnter", new Collision(new GameObject("fireball")));
        var body = fence.GetComponent<Rigidbody>();
        // The first hit from something other than ground adds a Rigidbody with mass 0.0000001.
        Assert.Equal(0.0000001f, body.mass);
        fence.SendMessage("OnCollisionEnter", new Collision(new GameObject("fireball")));
        // A second hit reuses the body stored in the private rigidBody field and adds no second
        // one.
        Assert.Same(body, Field(controller, "rigidBody").GetValue(controller));
    }

    [Theory]
    [InlineData("throwFireBreath")]
    [InlineData("throwFireBreathOnLevelComplete")]
    public void FireBreathSoundPlaysForTheCurrentCharacterOnly(string fireBreathEvent)
    {
        var managerObject = new GameObject("GameManager");
        var sound = managerObject.AddComponent<GameManager>().fireBreathSound = managerObject.AddComponent<AudioSource>();
        // Awake makes this GameManager the static Instance, so the new sound source is the one
        // checked below.
        managerObject.SendMessage("Awake");
        new GameObject("PlayerSelectionMenu") { tag = "PlayerSelectionMenu" };
        // HorseIndex is zero-based, so 1 makes Dragon2 the current character: both play particles,
        // and only Dragon2 starts the sound.
        Constants.HorseIndex = 1;
        ParticleSystem Character(string name)
        {
            var character = new GameObject(name);
            var particles = character.AddComponent<ParticleSystem>();
            var controller = character.AddComponent<SelectionMenuPlayerController>();
            Field(controller, "fireBreath").SetValue(controller, particles);
            character.SendMessage(fireBreathEvent);
            return particles;
        }
        Assert.True(Character("Dragon1").isPlaying);
        // The sound source is new in this test, so false here means Dragon1's event did not start
        // it.
        Assert.False(sound.isPlaying);
        Assert.True(Character("Dragon2").isPlaying);
        Assert.True(sound.isPlaying);
    }
}
