/*
 * Drives an enemy toward a target with a NavMeshAgent and switches its animation and speed by
 * distance band: attack at 4 or less, run from 5 (up to 22, or with no limit in mission 3), and
 * walk at 23 or more in some missions. The mission number comes from PlayerPrefs. Three once-flags
 * let each band fire a single time, and entering one band re-arms the other two, so animations
 * restart only when the band changes. The enemy kind (monster, hound or plain zombie) decides
 * which animator component is called. In mission 3, hounds and zombies that attack remove
 * themselves and report to WaveSpawner.
 */
using UnityEngine;
using UnityEngine.AI;

public class NavigationScript : MonoBehaviour
{

    /// <summary>
    /// Set by whichever instance runs Awake last, so with several enemies the static accessor
    /// returns only one of them.
    /// </summary>
    private static NavigationScript Instance;
    public GameObject target;
    public bool onceFlagAttack, onceFlagRun, onceFlagWalk, isHound ,isMonster;
    public int missionNumber;

    public static NavigationScript instance
    {
        get
        {
            return Instance;
        }
    }
    void Awake()
    {
        Instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {

        // All three start armed, so whichever band the first frame falls in fires.
        onceFlagWalk = onceFlagRun = onceFlagAttack = true;

         missionNumber = PlayerPrefs.GetInt("MISSIONNUMBER");
        // Mission 3 chases the object tagged damagepoint; every other mission chases the player.
        if (PlayerPrefs.GetInt("MISSIONNUMBER")==3)
            target = GameObject.FindGameObjectWithTag("damagepoint");
        else target = GameObject.FindGameObjectWithTag("Player");

        if (missionNumber == 3)
        {
            onceFlagRun = true;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Falls back to the player once the current target is missing or destroyed.
        if (!target)
        {
            target = GameObject.FindGameObjectWithTag("Player");
        }
        float distance = Vector3.Distance(this.gameObject.transform.position, target.transform.position);
        // The destination is refreshed every frame so the agent follows a moving target.
        gameObject.GetComponent<NavMeshAgent>().SetDestination(target.transform.position);
        if (distance <= 4f && onceFlagAttack)
        {
            if(isMonster) {

                // The first time a monster reaches a band it only screams and returns before the
                // flags change, so the next frame enters the same band again and attacks or walks.
                if (gameObject.GetComponent<MonstersAnimator>().justOnce)
                {
                    Debug.Log("Just omce");
                    gameObject.GetComponent<MonstersAnimator>().Scream();
                    gameObject.GetComponent<MonstersAnimator>().justOnce = false;
                    return;
                }
                else
                    gameObject.GetComponent<MonstersAnimator>().Attack();


                // A monster reaching the damage point in mission 3 fails the mission.
                if (PlayerPrefs.GetInt("MISSIONNUMBER") == 3)
                {
                    GuiManager.instance.OnFailed();
                }
            }
            else if (isHound)
            {

                gameObject.GetComponent<ZombieAnimator1>().Attack();
                if (PlayerPrefs.GetInt("MISSIONNUMBER") == 3)
                {
                    // Destroyed 2.2 seconds later so the attack can play, while the wave count
                    // drops at once.
                    Invoke("DestroyAfterTime", 2.2f);

                    WaveSpawner.instance.ReduceEnemies();
                }
            }
            else
            {

                gameObject.GetComponent<ZombieAnimator>().Attack();
                if (PlayerPrefs.GetInt("MISSIONNUMBER") == 3)
                {
                    Invoke("DestroyAfterTime", 2.2f);

                    WaveSpawner.instance.ReduceEnemies();
                }
            }
            // Speed 0 holds the enemy in place while attacking; entering the run or walk band sets
            // a speed again.
            gameObject.GetComponent<NavMeshAgent>().speed = 0;
            onceFlagAttack = false;
            onceFlagRun = true;
            onceFlagWalk = true;
        }
        else if (missionNumber!= 5 && distance <= 22f && distance >= 5f && (onceFlagRun) || (missionNumber==3 && onceFlagRun && distance >= 5f))
        {  
            // Outside mission 5 this band covers 5 to 22; in mission 3 it covers any distance of 5
            // or more. Distances between 4 and 5, and for most missions between 22 and 23, match
            // no band, so the previous animation and speed stay.
            if(isMonster){

                    if (gameObject.GetComponent<MonstersAnimator>().justOnce)
                {
                    gameObject.GetComponent<MonstersAnimator>().Scream();
                    Debug.Log("Screaming madara");
                    gameObject.GetComponent<MonstersAnimator>().justOnce = false;
                    return;
                }
                   else
                     gameObject.GetComponent<MonstersAnimator>().Walk();

            }
            else if (isHound)
            {   
                Debug.Log("Hound running");
                gameObject.GetComponent<ZombieAnimator1>().Run();
            }
            else
            {
                gameObject.GetComponent<ZombieAnimator>().Run();
            }
            // Missions 1 and 3 run at 3.5, all others at 2.5.
            if (missionNumber == 3 || missionNumber == 1)
                gameObject.GetComponent<NavMeshAgent>().speed = 3.5f;
            else
                gameObject.GetComponent<NavMeshAgent>().speed = 2.5f;


            onceFlagRun = false;
            onceFlagAttack = true;
            onceFlagWalk = true;
        }
        else if (distance >= 23f  && onceFlagWalk && missionNumber != 3 && missionNumber!= 4 && missionNumber!= 1 && missionNumber != 0)
        {
            // Walking happens only outside missions 0, 1, 3 and 4; in those missions nothing
            // switches a far enemy to walking.
            if(isMonster) {

                    if (gameObject.GetComponent<MonstersAnimator>().justOnce)
                {
                    gameObject.GetComponent<MonstersAnimator>().Scream();
                    Debug.Log("Screaming madara");
                    gameObject.GetComponent<MonstersAnimator>().justOnce = false;
                    return;
                 }
                else
                     gameObject.GetComponent<MonstersAnimator>().Walk();
            }
            else if (isHound)
            {
                gameObject.GetComponent<ZombieAnimator1>().Walk();
            }
            else
            {
                gameObject.GetComponent<ZombieAnimator>().Walk();
            }

            // Mission 5 walks at 1.5, the others at 1.9.
            if(missionNumber ==5)
            gameObject.GetComponent<NavMeshAgent>().speed = 1.5f;
            else
                gameObject.GetComponent<NavMeshAgent>().speed = 1.9f;

            onceFlagWalk = false;
            onceFlagRun = true;
            onceFlagAttack = true;

        }
    }

    /// <summary>
    /// Faces target, which in mission 3 is the damage point rather than the player.
    /// </summary>
    public void LookAtPlayer()
    {
        gameObject.transform.LookAt(target.transform);
    }

    /// <summary>
    /// Called by name through Invoke from the attack band.
    /// </summary>
    void DestroyAfterTime()
    {

        Destroy(gameObject);
    }
}
