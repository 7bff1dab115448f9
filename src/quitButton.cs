using UnityEngine;
using UnityEngine.UI;

public class quitButton : MonoBehaviour
{
    public Button quit;

    // Start is called before the first frame update
    void Start()
    {
        // Attach a listener to the button
        quit.GetComponent<Button>().onClick.AddListener(TaskOnClick);
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    // This function will be called when the button is clicked
    void TaskOnClick()
    {
        // Application.Quit has no effect in the Editor, only in a built player.
        Application.Quit();
    }
}
