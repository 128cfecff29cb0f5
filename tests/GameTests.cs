/*
 * Tests scene 0 as a player sees it: the game's scripts are driven only through Engine.Frame with
 * keys held, and results are read back from the scene's objects, texts and panels. Each test
 * starts from a fresh scene 0 built through the same Restart path the panels' button uses. Frame
 * counts are worked out from a speed of 5 units a second at 60 frames a second and a turn of 3
 * degrees a frame.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class GameTests //one class, so the tests run one at a time: the scripts keep static state
{
    /// <summary>
    /// xUnit makes a new instance for each test, so this constructor gives every test its own
    /// freshly loaded scene.
    /// </summary>
    public GameTests()
    {
        Restart();
    }

    static void Restart() //a fresh scene 0, as the Restart button gives it
    {
        // The builder is registered again before each load because SceneManager.scenes is static
        // and LoadScene indexes it directly.
        SceneManager.scenes[0] = Scene0.Build;
        new Restart().RestartScene();
    }

    static void Frames(int count, params KeyCode[] keys)
    {
        for (int i = 0; i < count; i++)
        {
            Engine.Frame(keys);
        }
    }

    /// <summary>
    /// Returns through GameObject.Find, which yields null once an object is destroyed, so asking
    /// for a name that is gone throws here.
    /// </summary>
    static Transform Find(string name) => GameObject.Find(name).transform;
    static string Count => GameObject.Find("Count").GetComponent<Text>().text;
    static bool Shows(string panel) => GameObject.Find(panel).activeSelf;

    [Fact]
    public void KeysDriveAndTurnThePlayerAndNoKeyStopsIt()
    {
        Transform player = Find("Player");
        // 30 frames are half a second, so W moves the player 2.5 units along z, and D then turns
        // it 30 × 3 = 90 degrees.
        Frames(30, KeyCode.W);
        Frames(30, KeyCode.D); //turning alone, the player stops
        Assert.Equal(0f, player.position.x, 3);
        Assert.Equal(2.5f, player.position.z, 3);
        Assert.Equal(90f, player.eulerAngles.y, 3);
        Frames(30, KeyCode.UpArrow);
        Frames(30, KeyCode.LeftArrow);
        Assert.Equal(2.5f, player.position.x, 3);
        Assert.Equal(2.5f, player.position.z, 3);
        Assert.Equal(0f, player.eulerAngles.y, 3);
        Frames(30, KeyCode.S);
        Frames(30, KeyCode.RightArrow);
        Frames(30, KeyCode.DownArrow);
        Frames(30, KeyCode.A);
        Assert.Equal(0f, player.position.x, 3);
        Assert.Equal(0f, player.position.z, 3);
    }

    [Fact]
    public void CameraTakesTheHoldersPlaceAndAngles()
    {
        Frames(30, KeyCode.D);
        Frames(30, KeyCode.W);
        Transform player = Find("Player"), cam = Find("Camera");
        Assert.Equal(Find("Camera holder").position, cam.position);
        Assert.Equal(Find("Camera holder").eulerAngles, cam.eulerAngles);
        // With a heading of 90, the holder's local (0, 3, -6) turns to (-6, 3, 0), which puts the
        // camera 6 units behind the player along x.
        Assert.Equal(player.position.x - 6f, cam.position.x, 3); //behind the player, who heads along x
        Assert.Equal(90f, cam.eulerAngles.y, 3);
    }

    [Fact]
    public void CountTextNamesTheBallsLeft()
    {
        Frames(1);
        Assert.Equal("More 3 balls", Count);
        // Red ball 1 starts at z 6.2, and two radii of 0.5 make them touch once the player passes
        // z 5.2.
        Frames(64, KeyCode.W); //into red ball 1
        Assert.Equal("More 2 balls", Count);
        Frames(36); //red ball 2 rolls into the player before red ball 3
        Assert.Equal("More 1 ball", Count);
    }

    [Fact]
    public void TimerCountsDownAndGoesAfterFiveSeconds()
    {
        Frames(1);
        Text timer = GameObject.Find("Timer").GetComponent<Text>();
        Assert.Equal("4", timer.text);
        Frames(60);
        Assert.Equal("3", timer.text);
        Frames(250);
        // Both checks hold only after the end-of-frame destroy: Object's == treats the destroyed
        // Text as null, and Find no longer sees the removed object.
        Assert.True(timer == null);
        Assert.Null(GameObject.Find("Timer"));
    }

    [Fact]
    public void TouchingARedBallCollectsItAndTheOthersFollow()
    {
        Frames(64, KeyCode.W);
        Assert.Equal("More 2 balls", Count);
        Frames(30, KeyCode.W);
        Assert.Equal(Find("Collecting point").position, Find("Red ball 1").position);
        Assert.True(Find("Grey ball 1").position.z > -5.5f); //rolled towards the player
    }

    [Fact]
    public void TouchingAGreyBallLosesForGood()
    {
        PlayerController controller = GameObject.Find("Player").GetComponent<PlayerController>();
        Frames(63, KeyCode.S);
        // Engine.Frame moves bodies before it sends Update, so this keyless frame still moves by
        // the velocity the last S frame left, which makes 64 frames in all, like Frames(64, S)
        // below.
        Frames(1); //into grey ball 1
        Assert.True(Shows("Fail"));
        Transform player = Find("Player");
        Vector3 stopped = player.position;
        Frames(30, KeyCode.W);
        Assert.Equal(stopped, player.position);
        Frames(400); //the red balls roll into the player
        Assert.Equal(Find("Collecting point").position, Find("Red ball 1").position);
        Assert.Equal(3, controller.moreBalls);
        Assert.False(Shows("Win"));
    }

    [Fact]
    public void FCollectsTheBallsInTheCircleInGodModeOnly()
    {
        Frames(1, KeyCode.F); //no ball in the circle
        // A ball is in the circle while it lies within 2.5 + 0.5 = 3 units of the circle's centre,
        // which sits 2 units ahead of the player.
        Frames(18, KeyCode.W); //red ball 1 alone in the circle
        Frames(1, KeyCode.F);
        Frames(1);
        Assert.Equal("More 2 balls", Count);
        Assert.Equal(Find("Collecting point").position, Find("Red ball 1").position);
        Assert.Equal(new Vector3(-1f, 0.5f, 7f), Find("Red ball 2").position);

        Restart();
        // This is set after the load, since loading the scene sets every field anew.
        GameObject.Find("Player").GetComponent<PlayerController>().moreBalls = 10; //more than nine left
        Frames(18, KeyCode.W);
        Frames(1, KeyCode.F);
        Frames(1);
        Assert.Equal("More 10 balls", Count);
        Assert.Equal(new Vector3(0f, 0.5f, 6.2f), Find("Red ball 1").position);
    }

    [Fact]
    public void FOnAGreyBallInTheCircleLoses()
    {
        Frames(30, KeyCode.D);
        // After the 90-degree turn, the player heads along x towards grey ball 2 at x 5.
        Frames(12, KeyCode.W); //grey ball 2 in the circle
        Frames(1, KeyCode.F);
        Assert.True(Shows("Fail"));
    }

    [Fact]
    public void RPushesABallOutOfTheCircleUntilItFollowsAgain()
    {
        Frames(64, KeyCode.W); //touching red ball 1 lets the balls follow
        Transform player = Find("Player"), red = Find("Red ball 2");
        float before = (red.position - player.position).magnitude;
        // The two distances are measured from the player, which stands still because no key is
        // held.
        Frames(1, KeyCode.R);
        Frames(60); //still in the circle, and still moving out
        float pushed = (red.position - player.position).magnitude;
        Assert.True(pushed > before);
        Frames(90); //out of the circle, it follows again
        Assert.True((red.position - player.position).magnitude < pushed);
    }

    [Fact]
    public void CollectingTheLastRedBallWins()
    {
        Frames(36, KeyCode.W); //the three red balls in the circle
        Frames(1, KeyCode.F);
        Frames(1);
        Assert.Equal("More 0 ball", Count);
        Assert.True(Shows("Win"));
    }

    [Fact]
    public void RestartBringsBackSceneZero()
    {
        Frames(64, KeyCode.S); //into grey ball 1
        Assert.True(Shows("Fail"));
        GameObject.Find("Restart").GetComponent<Restart>().RestartScene();
        // These static fields outlive the scene's objects, so the test checks that the reload
        // resets them and points them at the new Player and Circle.
        Assert.False(PlayerController.ALLOWFOLLOW || PlayerController.GODMODE);
        Assert.Same(GameObject.Find("Player"), PlayerController.PLAYER);
        Assert.Same(GameObject.Find("Circle"), PlayerController.GIVENCIRCLE);
        Assert.False(Shows("Fail"));
        Assert.Equal(new Vector3(0f, 0.5f, -6.2f), Find("Grey ball 1").position);
        Frames(1);
        Assert.Equal("More 3 balls", Count);
    }
}
