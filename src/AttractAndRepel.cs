using UnityEngine;

public class AttractAndRepel : MonoBehaviour
{
    public float speed;
    private Vector3 direction;
    private Rigidbody rb;
    bool canRepel; //to give PlayerController a value of true
    bool collected; //to determine of the ball is collected or not
    bool repelIt; //to give it a signal to repel it from its position
    bool used; //to give PlayerController a signal to re-give permission to follow the player
    void Awake()
    {
        rb = GetComponent<Rigidbody>();
    }
    void Update()
    {
        // Flattened to the XZ plane below, so the follow velocity never lifts or sinks the ball; a
        // ball straight above the player gets a zero direction and stands still.
        direction = transform.position - PlayerController.PLAYER.transform.position; //gets the direction using this formulae
        direction = new Vector3(direction.x, 0f, direction.z); //ignore the Y value of the direction
        if (collected == false) //if its not collected 
        {
            Collect(); //call collect method
            Repel(); //call the repel method
            if(repelIt == false)
            {
                if (PlayerController.ALLOWFOLLOW) //if the PlayerController gives the ball as free to follow the player.
                {
                    // Negated because direction points from the player to this ball; speed is the
                    // constant follow speed whatever the distance.
                    rb.velocity = direction.normalized * -speed; //perform the follow
                }
            }
        }
        else // if its collected
        {
            //move the position of the ball to the centre of the circle
            transform.position = new Vector3(PlayerController.COLLECTINGPOINT.transform.position.x, transform.position.y, PlayerController.COLLECTINGPOINT.transform.position.z);
        }
    }
    private void Collect() //Collecting a target ball method
    {
        if(PlayerController.GODMODE) //if the player is in god mode
        {
            // GetKeyDown is true for one frame only, so every ball inside the circle is collected
            // by the same F press.
            if(Input.GetKeyDown(KeyCode.F) && canRepel && PlayerController.PLAYER.GetComponent<PlayerController>() != null) //and he hits the F button, the ball is inside the circle and the game is not over
            {
                collected = true; //make it collected
                if(gameObject.GetComponent<TargetControl>().redBall == false) //if the ball is not a red one
                {
                    PlayerController.PLAYER.GetComponent<PlayerController>().PanelActivator("fail"); //call the fail panel, the game is over, the player lost at the moment he collected a non-red ball
                }
                else
                {
                    PlayerController.PLAYER.GetComponent<PlayerController>().moreBalls -= 1; //else : Deduct the ball number
                }
                // Only the TargetControl component is removed, so this ball can no longer end the
                // game or lower the count on contact.
                Destroy(gameObject.GetComponent<TargetControl>()); //destroy the game object's Target Controll so it wont trigger the OnCollisionside colliding event again even if the player hits it.
            }
        }
    }
    private void Repel() //repel an already inside the circle's ball method
    {
        // Requires being inside the circle; repelIt then blocks the follow velocity until the ball
        // leaves the circle.
        if(Input.GetKeyDown(KeyCode.R) && PlayerController.GODMODE && canRepel) //if the player is in god mode, hits the R button and the ball is inside the cirle
        {
            repelIt = true; // give permission to repel the ball
            if(canRepel)
            {
                // The impulse grows with distance from the player, since direction is not
                // normalized.
                rb.AddForce(direction * speed, ForceMode.Impulse); //push the ball out from the circle
            }
        }
    }
    void OnTriggerEnter(Collider other) //on trigger enter, get inside the circle
    {
        if (other.gameObject == PlayerController.GIVENCIRCLE) //if enter the circle
        {
            // Stays true until OnTriggerExit with the same object, so the circle needs a trigger
            // collider.
            canRepel = true; //quicken the canRepel boolean for god mode
        }
    }

    void OnCollisionEnter(Collision collision) //colliding with the player.
    {
        if (collision.gameObject == PlayerController.PLAYER && used == false) //if the ball collide the player, and hasn't collide it before
        {
            // Once collected, Update pins the ball under the collecting point every frame and
            // never lets it follow again.
            collected = true; //make it auto-collected for the player to be able to shoot it
            PlayerController.ALLOWFOLLOW = true; //give the player the permission to be able to shoot it
            used = false; //if the player shoot it, make it not collected anymore, so the player can be able to shoot it again
        }
    }
    void OnTriggerExit(Collider other) // if the ball exit the circle collider
    {
        if (other.gameObject == PlayerController.GIVENCIRCLE)//and the player has exited the circle
        {
            canRepel = false; //falsify the canRepel
            repelIt = false; //and give the ball a signal to not repel
        }
    }
}
