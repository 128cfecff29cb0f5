using UnityEngine;

public class TargetControl : MonoBehaviour
{
    public bool redBall; //bool to make sure either its a red ball or not
        void OnCollisionEnter(Collision collision) //collider class : OnCollisionEnter( on colliding something)
        {
            // The null check skips contacts after PanelActivator has removed the PlayerController,
            // so a finished game cannot be lost or scored again.
            if (collision.gameObject == PlayerController.PLAYER && PlayerController.PLAYER.GetComponent<PlayerController>() != null) //if collide with the player and has not collided previously
            {
                if (redBall) //if its a red ball
                {
                    PlayerController.PLAYER.GetComponent<PlayerController>().moreBalls -= 1; //deduct the amount of the target balls
                }
                else
                {
                    PlayerController.PLAYER.GetComponent<PlayerController>().PanelActivator("fail"); //if not a red ball, call the fail panel
                }
                // Removing this component, not the ball, keeps one ball from being counted twice.
                Destroy(GetComponent<TargetControl>()); //destroy the component TargetControl (so it wont activate again even a target balls hit the player)
            }
        }
}
