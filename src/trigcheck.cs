/*
 * Shows a direction marker while an enemy is inside this trigger zone, with direction 1 to 4
 * picking img[0] to img[3]. OnTriggerEnter records the entering enemy and picks the marker.
 * OnTriggerExit keeps the list of Flesh colliders still inside. Update shows the marker only while
 * the tracked enemy is alive and has not left.
 */
using System.Collections.Generic;
using UnityEngine;

public class trigcheck : MonoBehaviour
{
    public int direction;
    public GameObject[] img;
    GameObject marker;
    GameObject currentZombie, previous;
    bool zombieExited, previousHidden;
    /// <summary>
    /// Holds only Flesh colliders; head colliders set currentZombie but are never listed.
    /// </summary>
    List<GameObject> inside = new List<GameObject>();
    public void OnTriggerEnter(Collider col)
    {

        if (col.gameObject.tag == "Flesh" || col.gameObject.tag == "head")
        {
            // Each new entry re-arms the hiding of previous and clears the exit flag.
            previousHidden = false;
            zombieExited = false;
            currentZombie = col.gameObject;
            if (col.gameObject.tag == "Flesh") inside.Add(col.gameObject);


            if (direction == 1)
            {
                // The first entry picks the marker. Later entries only record it as previous.
                if (marker == null)
                {
                    print("enemy on left");
                    marker = img[0].gameObject;
                }
                else if (marker != null)
                {
                    previous = marker;
                }
            }

            if (direction == 2)
            {
                if (marker == null)
                {
                    marker = img[1].gameObject;
                }
                else if (marker != null)
                {
                    previous = marker;
                }
            }
            if (direction == 3)
            {
                if (marker == null)
                {
                    marker = img[2].gameObject;
                }
                else if (marker != null)
                {
                    previous = marker;
                }
            }
            if (direction == 4)
            {
                if (marker == null)
                {
                    print("enemy on back");
                    marker = img[3].gameObject;
                }
                else if (marker != null)
                {
                    previous = marker;
                }
            }

            // Resets the once flag on the ZombieAnimator found on the collider's object or one of
            // its parents.
            col.gameObject.GetComponentInParent<ZombieAnimator>().once = true;

        }
    }

    void OnTriggerExit(Collider col)
    {
        // Only Flesh leaving clears the marker, once no Flesh is left inside (destroyed zombies
        // count as gone). Head colliders are ignored on exit.
        if (col.gameObject.tag == "Flesh")
        {
            inside.Remove(col.gameObject);
            inside.RemoveAll(z => z == null);
            if (inside.Count > 0)
            {
                // The most recently entered Flesh collider still inside becomes the tracked enemy.
                currentZombie = inside[inside.Count - 1];
                return;
            }
            if (previous != null)
            {
                previous.SetActive(false);
            }
            // Read by Update to hide the marker.
            zombieExited = true;
        }
    }
    void Update()
    {
        // A destroyed enemy compares equal to null, so the marker then keeps its last state.
        if (currentZombie != null)
        {
            // An hp of 1 or less counts as dead and hides the marker even before the enemy exits.
            if (currentZombie.GetComponentInParent<DamageManager>().hp > 1)
            {
                if (zombieExited == false)
                {
                    marker.SetActive(true);

                }
                else marker.SetActive(false);

            }
            else marker.SetActive(false);

            // previous is hidden once per entry, since OnTriggerEnter clears previousHidden.
            if (previous != null && previousHidden == false)
            {
                previous.SetActive(false);
                // previousHidden is set only after the deactivation has taken effect.
                if (previous.activeSelf == false)
                {
                    previousHidden = true;
                }
                
            }



        }
    }
}
