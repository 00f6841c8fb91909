/*
 * Counts a ring once per Player-tagged entry, notifying total_Rings_Count, then hides its sprite
 * and deactivates itself.
 */
using UnityEngine;

public class Opponent_Ring_Counter : MonoBehaviour
{
    public bool once;
    public Total_Rings_Count total_Rings_Count;
    private void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.tag == "Player" && !once)
        { 
            once = true;
            total_Rings_Count.change_count();
            transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
            gameObject.SetActive(false);
        }
    }

}
