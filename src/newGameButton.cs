using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class newGameButton : MonoBehaviour
{
    public Button newGame;

    // Start is called before the first frame update
    void Start()
    {
        // Attach a listener to the button
        newGame.GetComponent<Button>().onClick.AddListener(TaskOnClick);
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    // This function will be called when the button is clicked
    void TaskOnClick()
    {
        // Build index 1 is the same scene the elevator loads when leaving the upper deck.
        SceneManager.LoadScene(1);
    }
}
