/*
 * Tests single scripts outside a full scene. Each test builds only the objects a script needs,
 * wires its public fields before SetActive(true), and checks the result after frames or timed
 * runs. Add and Character are the shared builders. Several checks read values a script leaves for
 * the host, such as SceneManager.asked and Application.openedURL.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class ScriptTests : SceneTest
{
    static T Add<T>(string name, Vector3 position = default) where T : Component, new()
    {
        // The object has no parent and sits at the given position; callers wire it and then
        // activate it.
        return Scenes.Obj(name, null, position).AddComponent<T>();
    }

    static AICharacterControl Character(string name, Vector3 position)
    {
        // This is a 1 by 2 by 1 box on layer 0 with an agent and an animator, activated at once,
        // so it has a collider for overlap queries.
        var go = Scenes.Box(name, position, new Vector3(1, 2, 1), 0);
        go.AddComponent<NavMeshAgent>();
        go.AddComponent<Animator>();
        var character = go.AddComponent<AICharacterControl>();
        go.SetActive(true);
        return character;
    }

    [Fact]
    public void CameraSwitchShowsOneObjectAtATimeAndWraps()
    {
        var cameras = Enumerable.Range(0, 3).Select(i => Scenes.Obj("Cam" + i, null)).ToArray();
        var switcher = Add<CameraSwitch>("Switcher");
        switcher.objects = cameras;
        switcher.text = Add<Text>("Label");
        switcher.gameObject.SetActive(true);
        // Activation shows the first object's name. NextCamera then steps to 1 and 2 and wraps to
        // 0, with exactly one object shown each time.
        Assert.Equal("Cam0", switcher.text.text);
        foreach (int expected in new[] { 1, 2, 0 })
        {
            switcher.NextCamera();
            Assert.Equal(new[] { expected }, Enumerable.Range(0, 3).Where(i => cameras[i].activeSelf));
            Assert.Equal("Cam" + expected, switcher.text.text);
        }
    }

    [Fact]
    public void LevelResetAsksForTheFirstLoadedSceneByName()
    {
        // LevelReset is expected to ask by name for the loaded scene, which GetSceneAt reports
        // from SceneManager.loadedScene.
        SceneManager.loadedScene = "Level3";
        new GameObject("Reset").AddComponent<LevelReset>().OnPointerClick(new PointerEventData());
        Assert.Equal("Level3", SceneManager.asked);
    }

    [Fact]
    public void MainMenuCameraEasesTowardItsTarget()
    {
        var cam = Add<MainMenuCamera>("MenuCamera");
        cam.target = Scenes.Obj("Target", null, new Vector3(60, 0, 0)).transform;
        cam.target.rotation = Quaternion.Euler(0, 90, 0);
        cam.gameObject.SetActive(true);
        // One 0.5 s frame moves the camera halfway: from x 0 toward 60 it reaches 30, and from yaw
        // 0 toward 90 it reaches 45.
        Host.Frame(0.5f);
        Assert.Equal(new Vector3(30, 0, 0).ToString(), cam.transform.position.ToString());
        Assert.Equal(45, cam.transform.rotation.eulerAngles.y, 2);
    }

    [Fact]
    public void FinishTriggerWinsTwentySecondsAfterTheVehicleEnters()
    {
        var finish = Add<MegaRampFinishedPoint>("Finish");
        finish.gameObject.SetActive(true);
        var vehicle = Scenes.Box("Car", default, Vector3.zero, 0);
        vehicle.tag = "vehicle_collider";
        var other = Scenes.Box("Walker", default, Vector3.zero, 0);
        other.tag = "Player";

        // Only a vehicle_collider tag starts the timer; a Player-tagged collider leaves it off
        // even after 21 s.
        finish.gameObject.SendMessage("OnTriggerEnter", other.GetComponent<Collider>());
        Host.Run(21);
        Assert.False(GlobalConstant.isGameSuccess);

        finish.gameObject.SendMessage("OnTriggerEnter", vehicle.GetComponent<Collider>());
        // There is no win 19.9 s after entry, and there is one by 20.1 s.
        Host.Run(19.9f);
        Assert.False(GlobalConstant.isGameSuccess);
        Host.Run(0.2f);
        Assert.True(GlobalConstant.isGameSuccess);

        GlobalConstant.isGameSuccess = false;
        finish.gameObject.SendMessage("OnTriggerEnter", vehicle.GetComponent<Collider>());
        // Setting game over before the timer ends stops the win.
        GlobalConstant.isGameOver = true;
        Host.Run(21);
        Assert.False(GlobalConstant.isGameSuccess);
    }

    [Fact]
    public void MenuSceneLoaderCreatesTheMenuUiOnce()
    {
        var prefab = Scenes.Obj("MenuUI", Scenes.Obj("Prefabs", null));
        Scenes.Obj("Panel", prefab).AddComponent<Text>().text = "Play";
        var loader = Add<MenuSceneLoader>("Loader");
        loader.menuUI = prefab;
        loader.gameObject.SetActive(true);
        // Disabling and enabling again must not add a second clone: once the clone found is
        // renamed, no other is left.
        loader.gameObject.SetActive(false);
        loader.gameObject.SetActive(true);
        var ui = GameObject.Find("MenuUI(Clone)");
        Assert.Equal("Play", ui.GetComponentInChildren<Text>().text);
        ui.name = "Seen";
        Assert.Null(GameObject.Find("MenuUI(Clone)"));
    }

    [Fact]
    public void MoveBetweenPointsTurnsBackAtFourAndMinusFour()
    {
        var mover = Add<MoveBetweenPoints>("Mover", new Vector3(3.95f, 0, 0));
        mover.gameObject.SetActive(true);
        // Two frames from 3.95 end back on 3.95 to four decimals, so the mover reverses near 4
        // instead of running on; the same holds at -4.
        Host.Frame(Frame);
        Host.Frame(Frame);
        Assert.Equal(3.95f, mover.transform.position.x, 4);
        mover.transform.position = new Vector3(-3.95f, 0, 0);
        Host.Frame(Frame);
        Host.Frame(Frame);
        Assert.Equal(-3.95f, mover.transform.position.x, 4);
    }

    [Fact]
    public void PedestrianWandersThenAttacksThePlayerWhenHit()
    {
        var player = Scenes.Obj("Hero", null, new Vector3(12, 0, 5));
        player.tag = "Player";
        player.SetActive(true);
        var go = Scenes.Obj("Pedestrian", null, new Vector3(3, 0, 3));
        var agent = go.AddComponent<NavMeshAgent>();
        var animator = go.AddComponent<Animator>();
        go.AddComponent<NavmeshController>();
        go.SetActive(true);
        Host.Frame(Frame);
        // The first wander target lies on the ground within 10 units of the start, but not on it.
        Assert.Equal(0, agent.destination.y);
        Assert.InRange(Vector3.Distance(agent.destination, new Vector3(3, 0, 3)), 0.001f, 10.01f);
        var first = agent.destination;
        Host.Run(3);
        Assert.NotEqual(first, agent.destination);

        var organ = Scenes.Box("Fist", default, Vector3.zero, 0);
        organ.tag = "fightingOrgan";
        var wandering = agent.destination;
        // A fightingOrgan hit is ignored while isAttack is false. With it set, the pedestrian
        // heads for the player and switches from running to attacking.
        go.SendMessage("OnTriggerEnter", organ.GetComponent<Collider>());
        Assert.Equal(wandering, agent.destination);

        GlobalConstant.isAttack = true;
        go.SendMessage("OnTriggerEnter", organ.GetComponent<Collider>());
        Assert.Equal(player.transform.position, agent.destination);
        Assert.True(animator.GetBool("isAttack"));
        Assert.False(animator.GetBool("isRun"));
    }

    [Fact]
    public void NearbyCharactersFleeOnFireOrPolice()
    {
        var center = Scenes.Obj("Center", null);
        var controller = center.AddComponent<NearObjectController>();
        controller.areaCenterPoint = center.transform;
        center.SetActive(true);
        var near = Character("Near", new Vector3(10, 0, 0));
        var far = Character("Far", new Vector3(50, 0, 0));
        Host.Frame(Frame);

        GlobalConstant.runOnFire = true;
        // Within 0.25 s the fire flag is consumed. The character 10 units from the centre runs to
        // a point 20 units from where it stood, and the one at 50 stays put.
        Host.Run(0.25f);
        Assert.False(GlobalConstant.runOnFire);
        Assert.True(near.GetComponent<Animator>().GetBool("isRun"));
        Assert.Equal(20, Vector3.Distance(near.GetComponent<NavMeshAgent>().destination, new Vector3(10, 0, 0)), 3);
        Assert.False(far.GetComponent<Animator>().GetBool("isRun"));

        near.GetComponent<Animator>().SetBool("isRun", false);
        // The run flag is cleared first, so the police alarm alone must set it again.
        GlobalConstant.policeManActive = true;
        Host.Run(0.25f);
        Assert.False(GlobalConstant.policeManActive);
        Assert.True(near.GetComponent<Animator>().GetBool("isRun"));
    }

    [Fact]
    public void DoorHandlesHideInCarAndShowOnceAfter()
    {
        var center = Scenes.Obj("Center", null);
        center.AddComponent<NearObjectController>().areaCenterPoint = center.transform;
        center.SetActive(true);
        var car = Character("Car", new Vector3(5, 0, 0));
        car.gameObject.tag = "Vehicle";
        var handle = Scenes.Obj("Handle", car.gameObject).AddComponent<Collider>();
        car.gameObject.AddComponent<CarComponents>().handleTrigger = handle;
        var farCar = Character("FarCar", new Vector3(80, 0, 0));
        farCar.gameObject.tag = "Vehicle";
        var farHandle = Scenes.Obj("FarHandle", farCar.gameObject).AddComponent<Collider>();
        farCar.gameObject.AddComponent<CarComponents>().handleTrigger = farHandle;

        GlobalConstant.inCar = true;
        // Only the car near the centre hides its handle while the player is in a car; the car at
        // 80 is outside the area.
        Host.Run(0.25f);
        Assert.False(handle.gameObject.activeSelf);
        Assert.True(farHandle.gameObject.activeSelf);

        GlobalConstant.inCar = false;
        Host.Run(0.25f);
        Assert.True(handle.gameObject.activeSelf);
        // Hidden by hand after reappearing, the handle stays hidden, so it is shown once on
        // leaving the car rather than every update.
        handle.gameObject.SetActive(false);
        Host.Run(0.25f);
        Assert.False(handle.gameObject.activeSelf);
    }

    [Fact]
    public void NodesAreLinkedToTheirCounters()
    {
        var handler = Add<NodeAssigneHandler>("Nodes");
        handler.nodes = new[] { Add<Node>("Node0"), Add<Node>("Node1") };
        handler.nodeCounters = new[] { Add<NodeCounter>("Counter0"), Add<NodeCounter>("Counter1"), Add<NodeCounter>("Counter2") };
        handler.gameObject.SetActive(true);
        Host.Frame(Frame);
        // Counters are paired with nodes by index; the third counter has no node and is left null.
        Assert.Equal(handler.nodes, handler.nodeCounters.Take(2).Select(c => c.node));
        Assert.Null(handler.nodeCounters[2].node);
    }

    [Fact]
    public void SceneLoaderTurnsThePauseMenuOffAndLoads()
    {
        var loader = Add<SceneAndURLLoader>("Loader");
        var pause = Scenes.Obj("PauseMenu", loader.gameObject);
        pause.AddComponent<PauseMenu>();
        loader.gameObject.SetActive(true);
        loader.SceneLoad("Level2");
        // SceneLoad hides the pause menu child before asking for the scene by name.
        Assert.False(pause.activeSelf);
        Assert.Equal("Level2", SceneManager.asked);
        loader.LoadURL("https://example.com/privacy");
        // LoadURL passes the address straight through to Application.openedURL.
        Assert.Equal("https://example.com/privacy", Application.openedURL);
    }
}
