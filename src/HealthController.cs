using UnityEngine;

public class HealthController : MonoBehaviour
{
    public int Health = 100;
    /// <summary>
    /// Damage this fighter has dealt to others.
    /// </summary>
    public int TotalDamageDone;

    public bool IsDead
    {
        get { return Health <= 0; }
    }

    public void Damage(int amount)
    {
        Health -= amount;
    }
}
