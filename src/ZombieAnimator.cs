using UnityEngine;

/// <summary>
/// Plays a zombie's attack, run and walk states on its Animator. trigcheck sets once when the
/// zombie's collider enters a direction trigger.
/// </summary>
public class ZombieAnimator : MonoBehaviour
{
    public bool once;

    public void Attack()
    {
        GetComponent<Animator>().Play("Attack");
    }

    public void Run()
    {
        GetComponent<Animator>().Play("Run");
    }

    public void Walk()
    {
        GetComponent<Animator>().Play("Walk");
    }
}
