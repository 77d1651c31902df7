using UnityEngine;

/// <summary>
/// An enemy's hit points; trigcheck shows its marker only while they are above 1.
/// </summary>
public class DamageManager : MonoBehaviour
{
    public float hp = 100;
}
