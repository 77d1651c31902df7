/*
 * Holds player health values and forwards damage to FPSPlayer, while a timer swaps minimum and
 * maximum about every two seconds.
 */
using UnityEngine;
using UnityEngine.UI;
public class PlayerHealth : MonoBehaviour
{
    private static PlayerHealth Instance = null;
    public static PlayerHealth instance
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

    public float playerHealth;
    public float damageFactor;
    public float minimum, maximum = 100;
    public Text health;
    static float t = 0.0f;
    public Image healthIndicator;
    // Use this for initialization
    void Start()
    {
        minimum = maximum = playerHealth;
    }

    void Update()
    {
        // t grows by 0.5 per second, so it passes 1 after roughly two seconds; because it is
        // static, all instances share it.
        t = t + .5f * Time.deltaTime;
        if (t > 1)
        {
            float temp = maximum;
            maximum = minimum;
            minimum = temp;
            t = 0;
        }
    }


    public void ReduceHealth(float damageNumber)
    {
        FPSPlayer.instance.ApplyDamage(damageNumber,null,false);



    }
}
