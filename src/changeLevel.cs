/*
 * Shows an interaction prompt while the player is inside this trigger, and moves between the two
 * ship scenes when they interact. Each frame, Update first toggles the prompt text and picks the
 * keyboard or gamepad icon from playerController's device flags. It then reads the active scene's
 * name to choose which build index to load. Trigger events from objects tagged Player set the
 * range flag that both steps depend on.
 */
using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.InputSystem;

public class changeLevel : MonoBehaviour
{

    public playerController playerControllerScript;
    public bool playerIsInRange;

    [Header("Prompt Text")]
    
    public TMP_Text promptText;

    public Image keyboardIcon;
    public Image gamepadIcon;

    // Start is called before the first frame update
    void Start()
    {
        promptText.enabled = false;
        keyboardIcon.enabled = false;
        gamepadIcon.enabled = false;
    }

    // Update is called once per frame
    void Update()
    {

        if (playerIsInRange == true)
        {
            promptText.enabled = true;
            // Both device flags start false in playerController.Start, so until a device input
            // arrives neither branch runs and only the text shows.
            if (playerControllerScript.isKeyboard == true && playerControllerScript.isGamepad == false)
            {
                keyboardIcon.enabled = true;
                gamepadIcon.enabled = false;
            }
            else if (playerControllerScript.isKeyboard == false && playerControllerScript.isGamepad == true)
            {
                keyboardIcon.enabled = false;
                gamepadIcon.enabled = true;
            }
        }
        else if (playerIsInRange == false)
        {
            promptText.enabled = false;
            keyboardIcon.enabled = false;
            gamepadIcon.enabled = false;
        }




        // In lowerInsideShip build index 2 loads, in upperInsideShip index 1 loads, and in any
        // other scene nothing loads.
        Scene scene = UnityEngine.SceneManagement.SceneManager.GetActiveScene();
        

        if (playerIsInRange == true && playerControllerScript.isInteracting == true && scene.name == "lowerInsideShip")
        {
            SceneManager.LoadScene(2);
            
            

            Debug.Log("Rode the elevator to upper ship");
        }
        else if (playerIsInRange == true && playerControllerScript.isInteracting == true && scene.name == "upperInsideShip")
        {

            SceneManager.LoadScene(1);
            

            Debug.Log("Rode the elevator to lower ship");
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
           playerIsInRange = true;
        }
    }
    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            playerIsInRange = false;
        }
    }




}
