using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows a direction marker, where direction 1 to 4 picks img[0] to img[3], while a zombie with
/// more than 1 hp stands in this trigger.
/// </summary>
public class trigcheck : MonoBehaviour
{
    public int direction;
    public GameObject[] img;
    GameObject temp;
    GameObject currentZOmbie, previous;
    bool trigenter, onetime;
    List<GameObject> inside = new List<GameObject>();
    public void OnTriggerEnter(Collider col)
    {

        if (col.gameObject.tag == "Flesh" || col.gameObject.tag == "head")
        {
            onetime = false;
            trigenter = false;
            currentZOmbie = col.gameObject;
            if (col.gameObject.tag == "Flesh") inside.Add(col.gameObject);


            if (direction == 1)
            {
                // The first marker is kept in temp. Later entries only record it as previous.
                if (temp == null)
                {
                    print("enemy on left");
                    temp = img[0].gameObject;
                }
                else if (temp != null)
                {
                    previous = temp;
                }
            }

            if (direction == 2)
            {
                if (temp == null)
                {
                    temp = img[1].gameObject;
                }
                else if (temp != null)
                {
                    previous = temp;
                }
            }
            if (direction == 3)
            {
                if (temp == null)
                {
                    temp = img[2].gameObject;
                }
                else if (temp != null)
                {
                    previous = temp;
                }
            }
            if (direction == 4)
            {
                if (temp == null)
                {
                    print("enemy on back");
                    temp = img[3].gameObject;
                }
                else if (temp != null)
                {
                    previous = temp;
                }
            }

            // The entering collider needs a ZombieAnimator on itself or a parent.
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
                currentZOmbie = inside[inside.Count - 1];
                return;
            }
            if (previous != null)
            {
                previous.SetActive(false);
            }
            trigenter = true;
        }
    }
    void Update()
    {
        if (currentZOmbie != null)
        {
            if (currentZOmbie.GetComponentInParent<DamageManager>().hp > 1)
            {
                if (trigenter == false)
                {
                    temp.SetActive(true);

                }
                else temp.SetActive(false);

            }
            else temp.SetActive(false);

            // previous is hidden once per entry, since OnTriggerEnter clears onetime.
            if (previous != null && onetime == false)
            {
                previous.SetActive(false);
                if (previous.activeSelf == false)
                {
                    onetime = true;
                }
                
            }



        }
    }
}
