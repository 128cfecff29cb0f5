using UnityEngine;
using UnityEngine.SceneManagement;

public class Restart : MonoBehaviour
{
    /// <summary>
    /// The statics outlive the scene load, so they are cleared here and filled again by the new
    /// PlayerController's Awake.
    /// </summary>
    public void RestartScene() //restart the scene for the Button
    {
        //Checking system all false
        PlayerController.ALLOWFOLLOW = false;
        PlayerController.GODMODE = false;
        PlayerController.PLAYER = null;
        PlayerController.GIVENCIRCLE = null;
        PlayerController.COLLECTINGPOINT = null;

        SceneManager.LoadScene(0); //restart the scene
    }
}
