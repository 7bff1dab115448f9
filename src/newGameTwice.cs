using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Same behaviour as newGameButton, bound to a separate button; both load build index 1.
/// </summary>
public class newGameTwice : MonoBehaviour
{
    public Button newGameAgain;

    // Start is called before the first frame update
    void Start()
    {
        // Attach a listener to the button
        newGameAgain.GetComponent<Button>().onClick.AddListener(TaskOnClick);
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    // This function will be called when the button is clicked
    void TaskOnClick()
    {
        SceneManager.LoadScene(1);
    }
}
