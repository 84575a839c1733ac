/*
 * Plays the rope-throwing hero through its buttons, keys and axes and checks the triggers,
 * positions, velocities and objects that follow. Each test gets a fresh play scene and one
 * start-up frame. The wall ahead gives a rope anchor at z 19.5, and Target moves the scene's enemy
 * into the centre ray at z 10. Hold and Key feed Input before running the host, so movement is
 * checked as distance over held time.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RopeTests : SceneTest
{
    readonly RopeThrowController rope;
    readonly Animator anim;

    public RopeTests()
    {
        rope = Scenes.Play();
        anim = rope.GetComponent<Animator>();
        Host.Frame(Frame);
    }

    Transform Hero => rope.transform;

    void Press(string button)
    {
        GameObject.Find(button).GetComponent<Button>().onClick.Invoke();
    }

    void Hold(string axis, float value, float seconds)
    {
        Input.axes[axis] = value;
        Host.Run(seconds);
        // This clears every axis, not just this one, so no input carries into the next step.
        Input.axes.Clear();
    }

    void Key(KeyCode key)
    {
        Input.keysDown.Add(key);
        Host.Frame(Frame);
    }

    GameObject Target(string name, int layer)
    {
        // The scene's enemy is reused, renamed and given a layer, so one object serves as an enemy
        // (layer 15) or a vehicle (layer 16) ahead of the wall.
        var target = GameObject.Find("Enemy");
        target.name = name;
        target.layer = layer;
        target.transform.position = new Vector3(0, 1, 10);
        return target;
    }

    void ClingToWall()
    {
        Press("RayCasterBtn");
        Host.Run(2);
    }

    [Fact]
    public void RopeThrowFliesToTheAnchorAndClings()
    {
        Press("RayCasterBtn");
        Assert.Equal("RopeThrow", rope.GetComponent<AudioSource>().played.Single().name);
        Host.Run(0.5f);
        Assert.True(GameObject.Find("RopeTrail").activeSelf);
        Assert.Equal(new Vector3(0, 1.5f, 19.5f).ToString(), rope.GetComponent<LineRenderer>().GetPosition(1).ToString());
        Host.Run(1.5f);
        Assert.Equal(new[] { "FlyHeroIdle", "FlyWithRope", "IdleOnWall" }, anim.triggers);
        // The hero stops 0.1 to 0.6 short of the anchor at 19.5, with health and gravity off while
        // clinging.
        Assert.InRange(Hero.position.z, 18.9f, 19.4f);
        Assert.False(rope.GetComponent<HealthController>().enabled || rope.GetComponent<Rigidbody>().useGravity);
        Assert.Equal(Vector3.zero, rope.GetComponent<LineRenderer>().GetPosition(1));
    }

    [Fact]
    public void ClimbingReachesTheRoofAndGivesControlBack()
    {
        ClingToWall();
        float start = Hero.position.y;
        Hold("Vertical", 1, 1);
        // One second of full Vertical climbs 2.8 units, checked to one decimal, while z holds at
        // 19.3 against the wall.
        Assert.Equal(start + 2.8f, Hero.position.y, 1);
        Assert.Equal(19.3f, Hero.position.z, 1);
        Assert.Equal(1, anim.GetFloat("WallForward"));
        rope.MoveUp();
        Host.Run(0.3f);
        Assert.Contains("MoveUp", anim.triggers);
        Hold("Vertical", 1, 3);
        Assert.Contains("RoofClimb", anim.triggers);
        Assert.True(rope.GetComponent<HealthController>().enabled && rope.GetComponent<ThirdPersonUserControl>().enabled);
        float top = Hero.position.y;
        Hold("Vertical", 1, 1);
        Assert.Equal(top, Hero.position.y);
    }

    [Fact]
    public void MoveUpOnlyWorksOnTheWall()
    {
        rope.MoveUp();
        Host.Run(0.3f);
        Assert.Empty(anim.triggers);
        Assert.Equal(0, Hero.position.y);
    }

    [Fact]
    public void FreeFlightMovesThenStopsAtTheWallAndDrops()
    {
        Key(KeyCode.Q);
        Assert.Contains("Fly", anim.triggers);
        Assert.True(GameObject.Find("FlyTrail").activeSelf && GlobalConstant.FlyingPos);
        Hero.rotation = Quaternion.identity;
        // The hero faces +z at height 4. After 0.2 s of full input it has moved 6 units, which
        // means flight runs at 30 units a second.
        Hero.position = new Vector3(0, 4, 0);
        Hold("Vertical", 1, 0.2f);
        Assert.Equal(6, Hero.position.z, 1);
        // Another second would reach z 36, but the wall stops the hero between z 16 and 17.5, and
        // further input moves nothing.
        Hold("Vertical", 1, 1);
        Assert.True(GameObject.Find("HitParticle").activeSelf);
        Assert.Equal(new[] { "Fly", "GetHit", "IsGrounding" }, anim.triggers);
        Assert.InRange(Hero.position.z, 16, 17.5f);
        var stopped = Hero.position;
        Hold("Vertical", 1, 0.5f);
        Assert.Equal(stopped, Hero.position);
    }

    [Fact]
    public void FreeFlightLandsOnlyWhenPushedDownNearGround()
    {
        Key(KeyCode.Q);
        Hero.position = new Vector3(0, 10, 0);
        // From y 10, 0.5 s of -1 only descends to y 5 with no landing. The next 0.5 s near the
        // ground lands the hero and re-enables health.
        Hold("Vertical", -1, 0.5f);
        Assert.DoesNotContain("IsGrounding", anim.triggers);
        Assert.Equal(5, Hero.position.y, 1);
        Hold("Vertical", -1, 0.5f);
        Assert.Contains("IsGrounding", anim.triggers);
        Assert.True(rope.GetComponent<HealthController>().enabled);
    }

    [Fact]
    public void PullingAnEnemyKillsItAndDragsItsBodiesToTheHero()
    {
        var enemy = Target("Enemy", 15);
        var body = Scenes.Obj("Ragdoll", enemy, new Vector3(1, 0, 0)).AddComponent<Rigidbody>();
        Press("RayCasterBtn");
        Assert.Equal("RopeThrow", anim.triggers.Last());
        Host.Run(1);
        // After 1 s the line ends on the enemy's near face at z 9.5 with hp still 100; the kill
        // comes within the next 1.1 s.
        Assert.Equal(new Vector3(0, 1.5f, 9.5f).ToString(), rope.GetComponent<LineRenderer>().GetPosition(1).ToString());
        Assert.Equal(100, enemy.GetComponent<StatusInGame>().hp);
        Host.Run(1.1f);
        Assert.Equal(0, enemy.GetComponent<StatusInGame>().hp);
        var toHero = (Hero.position - enemy.transform.position).normalized * 30;
        Assert.Equal(toHero.ToString(), enemy.GetComponent<Rigidbody>().velocity.ToString());
        // The ragdoll starts at x 1 and z 10 with the hero at the origin, so its pull toward the
        // hero has negative x and z, at speed 30.
        Assert.True(body.velocity.x < 0 && body.velocity.z < 0);
        Assert.Equal(30, body.velocity.magnitude, 3);
    }

    [Fact]
    public void PullingAVehicleSwitchesItsControlAndWheels()
    {
        var car = Target("Car", 16);
        var control = car.AddComponent<VehicleControl>();
        var wheel = Scenes.Obj("Wheel", car).AddComponent<WheelCollider>();
        Press("RayCasterBtn");
        // VehicleControl is off during the pull and back on by 2.1 s. By then the wheels are
        // hidden and the car moves toward the hero faster than 45.
        Host.Run(0.8f);
        Assert.False(control.enabled);
        Host.Run(1.3f);
        Assert.True(control.enabled);
        Assert.False(wheel.gameObject.activeSelf);
        Assert.True(car.GetComponent<Rigidbody>().velocity.z < -45);

        // The car is moved out of the ray so a second pull takes the crate. The car's wheel comes
        // back, and each pull ends in one IsGrounding.
        car.transform.position = new Vector3(0, 1, 40);
        var crate = Scenes.Box("Crate", new Vector3(0, 1, 10), new Vector3(1, 2, 1), 16);
        crate.AddComponent<Rigidbody>();
        crate.SetActive(true);
        Press("RayCasterBtn");
        Host.Run(1.5f);
        Assert.True(wheel.gameObject.activeSelf);
        Host.Run(1.5f);
        Assert.True(crate.GetComponent<Rigidbody>().velocity.z < -45);
        Assert.Equal(2, anim.triggers.Count(t => t == "IsGrounding"));
    }

    [Fact]
    public void MagicAttacksSpawnTheirEffectsAndDestroyThem()
    {
        var spawns = Enumerable.Range(0, 4).Select(i => GameObject.Find(new[] { "MagicBall", "MagicLaser", "AreaMagic1", "AreaMagic2" }[i] + "Spawn").transform).ToArray();
        while (!anim.triggers.Contains("IsAreaMagicAttack_1") || !anim.triggers.Contains("IsAreaMagicAttack_2")) Key(KeyCode.P);
        // P is pressed frame by frame until both area attacks have fired. AreaMagic1 appears at
        // its spawn's pose by 0.75 s and is gone within 5 s more.
        Assert.NotNull(GameObject.Find("AreaMagic2(Clone)"));
        Host.Run(0.75f);
        var area = GameObject.Find("AreaMagic1(Clone)").transform;
        Assert.Equal(spawns[2].position, area.position);
        Assert.Equal(spawns[2].rotation, area.rotation);
        Host.Run(5);
        Assert.Null(GameObject.Find("AreaMagic1(Clone)"));

        while (!anim.triggers.Contains("IsThrowMagicBall") || !anim.triggers.Contains("IsThrowMagicLaser")) Key(KeyCode.O);
        Assert.NotNull(GameObject.Find("MagicLaser(Clone)"));
        Host.Run(1.5f);
        Assert.Equal(spawns[0].position, GameObject.Find("MagicBall(Clone)").transform.position);
        Host.Run(4);
        Assert.Null(GameObject.Find("MagicBall(Clone)") ?? GameObject.Find("MagicLaser(Clone)"));
    }

    [Fact]
    public void TouchModeTakesAxesFromTheSticksAndIgnoresKeys()
    {
        GameControl.manager.controlMode = ControlMode.touch;
        Key(KeyCode.Q);
        Assert.Empty(anim.triggers);
        rope.StartFly();
        var start = Hero.position;
        Hold("Vertical", 1, 0.2f);
        // Rotation isn't reset here, so travel is measured as distance: 6 units in 0.2 s, the same
        // speed as with keys.
        Assert.Equal(6, Vector3.Distance(start, Hero.position), 0);
        Assert.Equal(1, anim.GetFloat("FlyForward"));
    }

    [Fact]
    public void NothingHappensWhenTheCentreRayHitsNothing()
    {
        // Facing away from the wall, the centre ray meets nothing, so the press plays no sound,
        // sets no trigger and leaves the hero at the origin.
        Hero.rotation = Quaternion.Euler(0, 180, 0);
        Host.Frame(Frame);
        Press("RayCasterBtn");
        Host.Run(1);
        Assert.Empty(anim.triggers);
        Assert.Empty(rope.GetComponent<AudioSource>().played);
        Assert.Equal(Vector3.zero, Hero.position);
    }
}
