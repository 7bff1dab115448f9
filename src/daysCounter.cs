using UnityEngine;
using TMPro;

public class daysCounter : MonoBehaviour
{
    public bedEnter bedEnterScript;
    public TMP_Text textBed;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Rewritten every frame so the label tracks bedEnter.currentDay without needing a change
        // event.
        textBed.text = "DAY " + bedEnterScript.currentDay.ToString();
    }
}
