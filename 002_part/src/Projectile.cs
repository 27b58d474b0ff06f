/*
 * Unity projectile component. GetDamage returns a fixed value of 1.
 */
using UnityEngine;

public class Projectile : MonoBehaviour
{
    public int GetDamage() { return 1; }

    public void SetEnemy(bool isEnemyProjectile) { }
}
