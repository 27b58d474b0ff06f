/*
 * A projectile that destroys itself after a random number of frames, or on its first hit on a
 * Character of the opposing side, which gets its damage through SetHealth. SetEnemy picks the side
 * it hurts.
 */
using UnityEngine;

public class Projectile : MonoBehaviour
{
    [SerializeField]
    private int lifetime;
    [SerializeField]
    private int damage;
    private int cooldown;
    private bool isEnemyProjectile;

    // Start is called before the first frame update
    void Start()
    {
        // Integer Range leaves out its maximum, so lifetime is 10 to 49 frames and damage is 1 or
        // 2, replacing any Inspector values.
        lifetime = Random.Range(10, 50);
        damage = Random.Range(1, 3);
    }

    // Update is called once per frame
    void Update()
    {
        // cooldown counts Update calls from zero, so with lifetime 10 the object is destroyed in
        // the Update where cooldown reaches 11.
        if(cooldown > lifetime)
        {
            Destroy(gameObject);
        }
        cooldown += 1;
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag.Equals("Enemy") && !isEnemyProjectile)
        {
            if(collision.gameObject.GetComponent<Character>() != null)
            {
                collision.gameObject.GetComponent<Character>().SetHealth(damage);
                Destroy(gameObject);
            }
        }
        if (collision.gameObject.tag.Equals("Player") && isEnemyProjectile)
        {
            if (collision.gameObject.GetComponent<Character>() != null)
            {
                collision.gameObject.GetComponent<Character>().SetHealth(damage);
                Destroy(gameObject);
            }
        }
    }

    public int GetDamage()
    {
        return damage;
    }

    public void SetEnemy(bool isEnemyProjectile)
    {
        this.isEnemyProjectile = isEnemyProjectile;
    }
}
