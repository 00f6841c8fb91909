using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FreeModeBonus : MonoBehaviour {

    int xp;
    public GameObject cashtext;

    // Use this for initialization
    void Start () {
        xp = PlayerPrefs.GetInt("XP", 0);
    }

    public void OnTriggerEnter(Collider collider)
    {
        if (collider.
            CompareTag("Player"))
        {
            // The zone pays once: its collider is off until it is destroyed.
            GetComponent<Collider>().enabled = false;
            StartCoroutine(Reward());
        }

    }


    /// <summary>
    /// Each entry adds 20 XP, re-reading the stored value first so awards from elsewhere are kept,
    /// e.g. 140 becomes 160.
    /// </summary>
    IEnumerator Reward()
    {
        cashtext.SetActive(true);
        xp = PlayerPrefs.GetInt("XP", 0);
        xp += 20;
        PlayerPrefs.SetInt("XP",xp);
        yield return new WaitForSeconds(1f);
        cashtext.SetActive(false);
        yield return new WaitForSeconds(1f);
        // The zone is destroyed two seconds after entry.
        Destroy(this.gameObject);
    }
}
