/*
 * A timed area attack tied to a Character: it is tinted red for an enemy owner or blue for a hero
 * owner, takes a random size, and keeps a list of opposing Characters inside its trigger. After
 * lifetime frames it turns translucent black and passes its damage through SetHealth to each
 * listed Character every frame until it is destroyed hitTime frames later. The public character
 * field must be set before Start, which reads it like both trigger handlers.
 */
using System.Collections.Generic;
using UnityEngine;

public class Telegraph : MonoBehaviour
{
    [SerializeField]
    private SpriteRenderer spriteRenderer;
    [SerializeField]
    private int lifetime;
    [SerializeField]
    private int hitTime;
    [SerializeField]
    private int size;
    [SerializeField]
    private int damage;
    [SerializeField]
    private List<Character> characters;
    [SerializeField]
    private bool isCircle;

    public Character character;
    private int cooldown;
    private bool isActive;

    // Start is called before the first frame update
    void Start()
    {
        // Only Enemy and Hero owners change the color and tag; any other type keeps the sprite's
        // existing color.
        if (character.GetType().Equals(Character.Type.Enemy))
        {
            spriteRenderer.color = Color.red;
            tag = "Enemy";
        }

        if (character.GetType().Equals(Character.Type.Hero))
        {
            spriteRenderer.color = Color.blue;
            tag = "Player";
        }

        // An alpha of 100/255, about 0.39, keeps the area see-through.
        spriteRenderer.color = new Color(spriteRenderer.color.r, spriteRenderer.color.g, spriteRenderer.color.b, 100f / 255f);

        if (isCircle)
        {
            // Integer Range, so with size 4 each scale is a whole number from 1 to 3; circles
            // scale evenly, other shapes draw each axis on its own.
            float n = Random.Range(1, size);
            transform.localScale = new Vector3(n, n, n);
        }
        else
        {
            transform.localScale = new Vector3(Random.Range(1, size), Random.Range(1, size), Random.Range(1, size));
        }

        // Damage is redrawn as 1 to 9 per frame of hitting, replacing the Inspector value.
        damage = Random.Range(1, 10);
    }

    // Update is called once per frame
    void Update()
    {
        if(cooldown > lifetime)
        {
            isActive = true;
            spriteRenderer.color = Color.black;
            spriteRenderer.color = new Color(spriteRenderer.color.r, spriteRenderer.color.g, spriteRenderer.color.b, 100f / 255f);
        }

        // With lifetime 30 and hitTime 5, hitting starts when cooldown is 31 and destruction comes
        // at 36; Destroy takes effect after the frame, so damage lands six times.
        if(cooldown > lifetime + hitTime)
        {
            Destroy(gameObject);
        }

        cooldown += 1;

        if (isActive)
        {
            foreach(Character obj in characters)
            {
                obj.SetHealth(damage);
            }
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // A hero-owned area collects Enemy-tagged Characters and an enemy-owned one collects
        // Player-tagged ones; OnTriggerExit2D removes them by the same rules.
        if (collision.gameObject.tag.Equals("Enemy"))
        {
            if (character.GetType().Equals(Character.Type.Hero))
            {
                if (collision.gameObject.GetComponent<Character>() != null)
                {
                    characters.Add(collision.gameObject.GetComponent<Character>());
                }
            }
        }
        if (collision.gameObject.tag.Equals("Player"))
        {
            if (character.GetType().Equals(Character.Type.Enemy))
            {
                if (collision.gameObject.GetComponent<Character>() != null)
                {
                    characters.Add(collision.gameObject.GetComponent<Character>());
                }
            }
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.tag.Equals("Enemy"))
        {
            if (character.GetType().Equals(Character.Type.Hero))
            {
                if (collision.gameObject.GetComponent<Character>() != null)
                {
                    characters.Remove(collision.gameObject.GetComponent<Character>());
                }
            }
        }
        if (collision.gameObject.tag.Equals("Player"))
        {
            if (character.GetType().Equals(Character.Type.Enemy))
            {
                if (collision.gameObject.GetComponent<Character>() != null)
                {
                    characters.Remove(collision.gameObject.GetComponent<Character>());
                }
            }
        }
    }
}
