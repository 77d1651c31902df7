using UnityEngine;

/// <summary>
/// The player's hit points. GuiManager.playerhealth follows them, which sets the medals on
/// completion, and none left fails the mission.
/// </summary>
public class FPSPlayer : MonoBehaviour
{
    public static FPSPlayer instance;
    public float hitPoints = 100;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        ShowHealth();
    }

    public void ApplyDamage(float damage, Transform attacker, bool isMeleeDamage)
    {
        // A player with no hit points left has already failed the mission.
        if (hitPoints <= 0)
            return;
        hitPoints -= damage;
        ShowHealth();
        if (hitPoints <= 0)
        {
            GuiManager.instance.OnFailed();
        }
    }

    void ShowHealth()
    {
        GuiManager.instance.playerhealth = hitPoints;
        GuiManager.instance.healthText.text = hitPoints.ToString();
    }
}
