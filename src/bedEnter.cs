/*
 * Counts in-game days: while the player is inside this object's 2D trigger and interact is held,
 * currentDay goes up by one and is logged. It shares state with playerController, setting
 * hasInteracted here so one press counts once, while playerController clears it on release.
 */
using UnityEngine;


public class bedEnter : MonoBehaviour
    {

        public playerController playerControllerScript;
        public int currentDay = 1;
        public bool playerIsInRange; 

        // Start is called before the first frame update
        void Start()
        {
            Debug.Log("Today is day " + currentDay);
        }

        // Update is called once per frame
        void Update()
        {
            if (playerIsInRange == true && playerControllerScript.isInteracting == true && playerControllerScript.hasInteracted == false)
            {
                
                currentDay++;
                
                
                Debug.Log("Today is day " + currentDay);

                // Without this flag, the day would advance again on every frame the button stays
                // held.
                playerControllerScript.hasInteracted = true;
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
