using UnityEngine;

/// <summary>
/// Plays a monster's scream, attack and walk states on its Animator. justOnce stays set until
/// NavigationScript has made the monster scream.
/// </summary>
public class MonstersAnimator : MonoBehaviour
{
    public bool justOnce = true;

    public void Scream()
    {
        GetComponent<Animator>().Play("Scream");
    }

    public void Attack()
    {
        GetComponent<Animator>().Play("Attack");
    }

    public void Walk()
    {
        GetComponent<Animator>().Play("Walk");
    }
}
