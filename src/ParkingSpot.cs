/*
 * Counts down while the player's chassis sits fully inside this box trigger, and ends the level
 * with a win when the countdown runs out. OnTriggerStay decides containment each physics step, and
 * Update runs the timer and label from that flag.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

public class ParkingSpot : MonoBehaviour {

    private BoxCollider thisCollider;
    private MeshCollider playerCollider;

    private Bounds thisBounds;
    private Bounds otherBounds;
    public float timer;
    public Text timerText;
    public float timerLimit = 3.0f;
    public bool playerInBounds = false;


    // Use this for initialization
    void Start () {
        thisCollider = GetComponent<BoxCollider>();
        playerCollider = GameObject.FindGameObjectWithTag("Chasis").GetComponent<MeshCollider>();
        timer = timerLimit;
        timerText.gameObject.SetActive(false);
    }

    /// <summary>
    /// Checking only the min and max corners is enough because both bounds are axis-aligned boxes.
    /// </summary>
    public bool testBounds(Bounds Encapsulator, Bounds Encapsulating)
    {
        return Encapsulator.Contains(Encapsulating.min) && Encapsulator.Contains(Encapsulating.max);
    }

    /// <summary>
    /// Tests the chassis collider found in Start, whichever collider caused the call; anything
    /// short of full containment resets the countdown to timerLimit.
    /// </summary>
    void OnTriggerStay(Collider other){
        thisBounds = thisCollider.bounds;
        otherBounds = playerCollider.bounds;

        playerInBounds = testBounds(thisBounds, otherBounds);

        if(playerInBounds == true){
            timerText.gameObject.SetActive(true);
        } else        {
            timer = timerLimit;
            timerText.gameObject.SetActive(false);
        }    
    }

    void OntriggerEnter(){
        playerInBounds = true;
        timerText.gameObject.SetActive(true);
    }

    /// <summary>
    /// Does not reset the timer, so a later full entry continues from the remaining time unless a
    /// partial stay resets it first.
    /// </summary>
    void OnTriggerExit(){
        playerInBounds = false;
        timerText.gameObject.SetActive(false);

    }
	
	// Update is called once per frame
	void Update () {

        if(playerInBounds == true){
            timer -= Time.deltaTime;
            timerText.text = timer.ToString("N0");
            // With timerLimit 3 the win comes after about 2 seconds, since the countdown stops at
            // 1; the rounded label shows 3, 2, then 1.
            if(timer <= 1)
            {
                BMBSingleton<GameManager>.I.EndGame("Win");
                // Disabling this component stops Update, so EndGame is called only once.
                this.gameObject.GetComponent<ParkingSpot>().enabled = false;
            }
        }
	}


}
