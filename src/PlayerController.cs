using UnityEngine;
using UnityEngine.UI;

public class PlayerController : MonoBehaviour
{
    //Camera Movement
    public Transform cam; //camera itself
    public Transform myForward; //The player's forward or direction

    //Player's Movement
    public Transform camHolder; //the parent of the camera for the camera to be able to rotated following the player
    public Rigidbody rb; //the rigidbody reference
    public float speed; //W/S speed
    public float rotateSpeed; //A/D rotate speed
    public float jumpForce; //E 'jump speed'

    //UIs
    public int moreBalls; //indicator for 'More Balls' number left
    public Text moreBallsText; //the text object rederence
    public Text timeText;

    //GameObjects
    public GameObject circleCenter; //the center of the circle given as a reference
    public GameObject collectingPoint; //the collecting point given as a reference
    public GameObject winPanel; //win panel indicator
    public GameObject failPanel; //fail panel indicator

    private Vector3 direction; //direction/forward reference
    private float countDown = 5f;
    public static GameObject GIVENCIRCLE; //reference to the given circle from editor
    public static GameObject COLLECTINGPOINT; //reference to the given collecting point from editor
    public static GameObject PLAYER; //reference of the player's gameobject
    public static bool GODMODE; //a boolean that indicate that the player can perform the god mode;
    public static bool ALLOWFOLLOW; //a boolean that given as the target ball of the player's permission to shoot the ball.
    void Awake()
    {
        // Other scripts reach the player and scene objects through these statics, so they are only
        // valid after this Awake has run.
        PLAYER = gameObject; //value the object without copying it so updates on memory is the same for both
        GIVENCIRCLE = circleCenter; //receive circle centre reference from editor
        COLLECTINGPOINT = collectingPoint; //receive the collecting point reference given from editor
    }
    void Update()
    {
        PlayerMovements(); //call the PlayerMovement method
        CamControl(); //call the CamControlMethod
        TargetCollector(); //call the TargetCollector method
    }
    private void PlayerMovements() //Movements method itself
    {
        direction = transform.position - myForward.position; //forward of the player formulae
        if(Input.GetKey(KeyCode.W) || Input.GetKey(KeyCode.UpArrow)) //W/Up Arrow Key to move forward
        {
            // Speed scales with the distance to myForward and with the frame time, so a slower
            // frame gives a slower ball.
            rb.velocity = direction * -speed * Time.deltaTime; //in smooth motion
        }
        if(Input.GetKey(KeyCode.S) || Input.GetKey(KeyCode.DownArrow)) //S/Down Arrow Key to move backwards
        {
            rb.velocity = direction * speed * Time.deltaTime; //in smooth motion
        }
        if(Input.GetKey(KeyCode.D) || Input.GetKey(KeyCode.RightArrow)) //D/Right Arrow Key to rotate to the right
        {
            // Rotation is a fixed step per frame, not scaled by deltaTime, so turning speed
            // depends on frame rate.
            transform.Rotate(Vector3.up * rotateSpeed); //the speed constant given
        }
        if(Input.GetKey(KeyCode.A) || Input.GetKey(KeyCode.LeftArrow)) // A/Left Arrow Key to rotate to the left
        {
            transform.Rotate(Vector3.up * -rotateSpeed); //the speed constant given
        }
        // Runs after the W/S checks, zeroing all velocity, including falling and any push, on
        // every frame without forward or back input.
        if(!Input.GetKey(KeyCode.W) && !Input.GetKey(KeyCode.UpArrow) && !Input.GetKey(KeyCode.S) && !Input.GetKey(KeyCode.DownArrow))//the movement velocity to stop if there is no forward/backward input
        {
            rb.velocity = Vector3.zero; //stops the ball if there is no input
        }
    }
    private void CamControl() //player camera control
    {
        cam.transform.position = camHolder.transform.position; //the position of the camera will be the perfect position with no distance from the reference position of its holder
        cam.eulerAngles = camHolder.eulerAngles; //the rotation also equal with the rotation of the camera's holder so it will rotate as said
    }
    private void TargetCollector() //Target balls collection method
    {
        // Zero, one and negative counts all get the singular word.
        if (moreBalls > 1) //if there are multiple balls left
        {
            moreBallsText.text = "More " + (moreBalls).ToString() + " balls"; //print the numbers with plural contents
        }
        else
        {
            moreBallsText.text = "More " + (moreBalls).ToString() + " ball"; //print as one content;
        }

        // timeText is destroyed once; the null check stops a second Destroy, since a destroyed
        // Unity object compares equal to null.
        if(countDown <= 0)
        {
            if(timeText != null)
            {
                Destroy(timeText.gameObject);
            }
        }
        else
        {
            countDown -= Time.deltaTime;
            // The cast truncates, so 4.7 seconds shows as 4 and the last second shows 0.
            timeText.text = ((int)countDown).ToString();
        }
        // GODMODE is only ever set true here, never back to false in this class, so it stays on
        // after the countdown ends.
        if (moreBalls <= 9 && countDown >= 0) //if only nine or fewer balls are left to collect and the countdown is still running
        {
            GODMODE = true; //give the player an ability to 'god mode'
        }

        // Exactly zero wins; a count pushed below zero never shows the win panel.
        if (moreBalls == 0) //if there are no more balls
        {
            PanelActivator("win"); //call the win panel, the game is over, the player won
        }
    }
    public void PanelActivator(string _panelName) //panel Activator
    {
        if (_panelName == "win") //if given a win as the parameter
        {
            winPanel.SetActive(true); //call the win panel
        }
        else if (_panelName == "fail")
        {
            failPanel.SetActive(true); //call the fail panel
        }
        // Removing this component stops Update, so the win check cannot fire again, and
        // TargetControl's null check then ignores later contacts.
        Destroy(gameObject.GetComponent<PlayerController>()); //destroy the object's player controller so it wont calculate again and not try to make the win/fail panel again(if reaching collider)
    }
}
