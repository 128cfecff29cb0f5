// Scene 0, built in code with the values that the editor's scene would hold; the start and the tests load it.
using UnityEngine;
using UnityEngine.UI;

public static class Scene0
{
    public static void Build()
    {
        GameObject player = Body("Player", 0f, 0f);
        PlayerController controller = player.AddComponent<PlayerController>();
        controller.rb = player.GetComponent<Rigidbody>();
        controller.speed = 300f; //5 units a second at 60 frames a second, myForward being one unit ahead
        controller.rotateSpeed = 3f; //degrees a frame
        controller.moreBalls = 3; //the red balls below
        controller.cam = new GameObject("Camera").transform;
        controller.myForward = Child("Forward", player, 0f, 1f).transform;
        controller.camHolder = Child("Camera holder", player, 3f, -6f).transform;
        controller.camHolder.eulerAngles = new Vector3(20f, 0f, 0f); //looking down at the player
        controller.circleCenter = Child("Circle", player, 0f, 2f);
        // The circle's trigger also overlaps the player's own collider, 2 apart against radii
        // adding to 3, so the first frame sends OnTriggerEnter to both.
        Collider circle = controller.circleCenter.AddComponent<Collider>();
        // A ball, of radius 0.5, overlaps it when its centre comes within 3 of the circle's
        // centre, 2 ahead of the player.
        circle.radius = 2.5f; //the player stands inside it
        circle.isTrigger = true;
        controller.collectingPoint = Child("Collecting point", player, 0f, 2f);
        controller.moreBallsText = new GameObject("Count").AddComponent<Text>();
        controller.timeText = new GameObject("Timer").AddComponent<Text>();
        controller.winPanel = new GameObject("Win");
        controller.winPanel.SetActive(false);
        controller.failPanel = new GameObject("Fail");
        controller.failPanel.SetActive(false);
        // Red ball 1 is 6.2 ahead, so the player touches it once more than 5.2 ahead: 63 moves of
        // a twelfth of a unit at 5 units a second.
        Ball("Red ball 1", 0f, 6.2f, true);
        Ball("Red ball 2", -1f, 7f, true);
        Ball("Red ball 3", 1f, 7.5f, true);
        Ball("Grey ball 1", 0f, -6.2f, false);
        Ball("Grey ball 2", 5f, 0f, false);
        new GameObject("Restart").AddComponent<Restart>(); //the panels' button calls its RestartScene
    }

    static GameObject Body(string name, float x, float z) //a ball on the ground with a rigidbody and a collider
    {
        GameObject body = new GameObject(name);
        body.transform.position = new Vector3(x, 0.5f, z);
        body.AddComponent<Rigidbody>();
        body.AddComponent<Collider>();
        return body;
    }

    static void Ball(string name, float x, float z, bool red)
    {
        GameObject ball = Body(name, x, z);
        ball.AddComponent<AttractAndRepel>().speed = 2f;
        ball.AddComponent<TargetControl>().redBall = red;
    }

    static GameObject Child(string name, GameObject parent, float y, float z) //a child at a local position
    {
        GameObject child = new GameObject(name);
        child.transform.parent = parent.transform;
        child.transform.localPosition = new Vector3(0f, y, z);
        return child;
    }
}
