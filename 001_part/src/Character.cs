/*
 * Controls one unit in a 2D fight. Start colours the sprite by side, freezes enemy physics, rolls
 * random stats and turns on one model. Each frame, Update steps toward the move target, fires
 * projectiles at the stored attack target on a frame counter, plays a sound once when health runs
 * out, and, for enemies only, spawns a random telegraph on a second counter. Other scripts steer
 * the unit through SetMoveTarget and SetAttackTarget, apply damage with SetHealth, and poll the
 * clicked and dead flags.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using TMPro;

public class Character : MonoBehaviour
{
    public enum Type
    {
        Hero = 0,
        Enemy,
    }

    [SerializeField]
    private Type type;
    [SerializeField]
    private SpriteRenderer spriteRenderer;

    [SerializeField]
    private GameObject projectile;
    [SerializeField]
    private List<GameObject> telegraphs;
    [SerializeField]
    private List<GameObject> models;

    [SerializeField]
    private Rigidbody2D rigidbody2D;

    [SerializeField]
    private AudioSource audioSource;
    
    
    [SerializeField]
    private Vector3 moveTarget;
    private bool reachedDestination;

    [SerializeField]
    private float speed;

    [SerializeField]
    private float minDistance;

    [SerializeField]
    private int attackSpeed;
    private int attackCooldown;

    [SerializeField]
    private int maxUltimate;
    private int ultimateCooldown;

    [SerializeField]
    private int projectileSpeed;

    
    [SerializeField]
    private int health;

    private Vector3 attackTarget;

    private bool isClicked;
    private bool isDead;

    /// <summary>
    /// Start reads type only once, for colour, constraints and model choice, and overwrites the
    /// serialized maxUltimate, health, attackSpeed and speed with random rolls.
    /// </summary>
    private void Start()
    {

        switch (type)
        {
            case Type.Hero:
                spriteRenderer.color = Color.blue;
                break;
            case Type.Enemy:
                spriteRenderer.color = Color.red;
                rigidbody2D.constraints = RigidbodyConstraints2D.FreezeAll;
                break;
        }

        moveTarget = this.transform.position;
        // The integer Random.Range excludes its upper bound, so health is 1 to 29, maxUltimate 100
        // to 499 and attackSpeed 5 to 74, while the float speed roll includes 1.
        maxUltimate = Random.Range(100, 500);
        health = Random.Range(1, 30);
        attackSpeed = Random.Range(5, 75);
        speed = Random.Range(0.1f, 1f);
        if (type.Equals(Type.Enemy))
        {
            // Index 0 is kept for heroes, and enemies draw from 1 to Count-1, so with four models
            // an enemy gets 1, 2 or 3; this needs at least two models in the list.
            models[Random.Range(1, models.Count)].SetActive(true);
        } else
        {
            models[0].SetActive(true);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (!reachedDestination)
        {
            // Speed is a distance per frame with no deltaTime scaling, and MoveTowards never
            // overshoots moveTarget.
            transform.position = Vector3.MoveTowards(this.transform.position, moveTarget, speed);
            this.transform.LookAt(moveTarget);
            transform.rotation = new Quaternion(0f, 0f, transform.rotation.z, transform.rotation.w);
        }
        // This runs after the move, so arrival latches in the same frame and stays latched until
        // SetMoveTarget clears it.
        if ((transform.position - moveTarget).magnitude < minDistance)
        {
            reachedDestination = true;
        }
        // The counter counts frames: with attackSpeed 5, the first shot comes when the counter
        // reaches 6 on the seventh frame, and after each reset to 0 and increment, one shot
        // follows every six frames.
        if (attackCooldown > attackSpeed)
        {
            var projectileInstance = Instantiate(projectile, transform.position, Quaternion.identity);
            // Negating the self-minus-target direction aims the force at attackTarget; until
            // SetAttackTarget is called, attackTarget is the zero vector, so shots head toward the
            // world origin.
            projectileInstance.GetComponent<Rigidbody2D>().AddForce((transform.position - attackTarget).normalized * - projectileSpeed);
            if (type.Equals(Type.Enemy))
            {
                projectileInstance.GetComponent<Projectile>().SetEnemy(true);
            }
            attackCooldown = 0;           
        }
        attackCooldown++;
        // Cleared every frame after other scripts' Update may have read it; OnMouseOver runs before
        // Update, so the flag set there holds only within that frame.
        isClicked = false;

        // The isDead latch makes the death sound play only once, even if health keeps dropping.
        if (health <= 0 && !isDead)
        {
            audioSource.Play();
            isDead = true;
        }

        // Same frame-counter pattern as attacks, limited to enemies; the telegraph is parented to
        // this unit, pushed 0.1 along z and handed a reference to it.
        if (ultimateCooldown > maxUltimate && type.Equals(Type.Enemy))
        {

           GameObject instantiatedTelegraph = Instantiate(telegraphs[Random.Range(0, telegraphs.Count)], this.transform);
            instantiatedTelegraph.transform.position = new Vector3(instantiatedTelegraph.transform.position.x, instantiatedTelegraph.transform.position.y, instantiatedTelegraph.transform.position.z + 0.1f);
            instantiatedTelegraph.GetComponent<Telegraph>().character = this;
            ultimateCooldown = 0;
        }
        ultimateCooldown++;


    }
    private void OnMouseOver()
    {
        if (Input.GetMouseButton(0))
        {
            isClicked = true;
        }
    }

    /// <summary>
    /// Only the position at call time is stored, so later movement of the target is not followed.
    /// </summary>
    public void SetAttackTarget(GameObject attackTarget)
    {
        this.attackTarget = attackTarget.transform.position;
    }

    public void SetMoveTarget(Vector3 moveTarget)
    {
        this.moveTarget = moveTarget;
        reachedDestination = false;
    }

    public void SetType(Type type)
    {
        this.type = type;
    }


    /// <summary>
    /// Subtracts the argument, so a positive value damages and a negative one heals.
    /// </summary>
    public void SetHealth(int damage)
    {
        health -= damage;
    }

    public Type GetType()
    {
        return type;
    }
    public bool GetClicked()
    {
        return isClicked;
    }
    public bool GetIsDead()
    {
        return isDead;
    }
}
