/*
 * Runs one battle: it spawns the heroes once, then each frame sends clicks to one hero at a time,
 * points every enemy at its nearest hero, removes the dead and spawns a bigger wave once enemies
 * run out. The heroes and enemies lists are shared by all these steps, and selectedHero indexes
 * heroes. With no heroes left, a game-over panel shows and a click loads MainMenu.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Spawner : MonoBehaviour
{
    [SerializeField]
    private new Camera camera;
    [SerializeField]
    private GameObject character;
    [SerializeField]
    private GameObject ground;
    [SerializeField]
    private TextMeshProUGUI levelText;
    [SerializeField]
    private GameObject gameOverPanel;
    [SerializeField]
    private List<GameObject> heroes;
    [SerializeField]
    private List<GameObject> enemies;
    [SerializeField]
    private int numHeroes;
    [SerializeField]
    private int numEnemies;
    [SerializeField]
    private int maxCooldown;
    private int selectedHero;
    private int cooldown;
    private int level;

    // Start is called before the first frame update
    void Start()
    {
        selectedHero = 0;
        for (int i = 0; i < numHeroes; i++)
        {
            // Heroes appear in the lower half, x from -2 to 2 and y from -5 to 0; enemies use y
            // from 0 to 5.
            Vector3 pos = new Vector3(Random.Range(-2f, 2f), Random.Range(-5f, 0f), 0);
            GameObject newCharacter = Instantiate(character, pos, Quaternion.identity);

            newCharacter.GetComponent<Character>().SetType(Character.Type.Hero);
            newCharacter.tag = "Player";
            heroes.Add(newCharacter);
        }

        // level is still 0 here, so no enemies spawn; the first Update finds the list empty,
        // raises level to 1 and spawns a one-enemy wave.
        SpawnEnemies();
    }

    // Update is called once per frame
    void Update()
    {
        levelText.text = "Level " + level;
        
        // maxCooldown is counted in frames, so commands are spaced out even while the button stays
        // held.
        if(Input.GetMouseButton(0) && cooldown > maxCooldown)
        {
            GameObject target = null;

            // If several enemies report a click, the last one in the list becomes the target.
            foreach (GameObject obj in enemies)
            {
                if (obj.GetComponent<Character>().GetClicked())
                {
                    target = obj;
                }
            }

            //Press left mouse to tell character to go somewhere
            RaycastHit hit;
            // Physics.Raycast only meets 3D colliders, so the hero moves only when the ray hits
            // one.
            if (Physics.Raycast(camera.ScreenPointToRay(Input.mousePosition), out hit) && heroes.Count > 0)
            {
                heroes[selectedHero].GetComponent<Character>().SetMoveTarget(hit.point);
            }

            //Set a target to attack
            if(target != null && heroes.Count > 0)
            {
                heroes[selectedHero].GetComponent<Character>().SetAttackTarget(target);
            }

            // Each accepted click commands the next hero in turn; the index is wrapped after the
            // dead are removed.
            selectedHero += 1;
            cooldown = 0;
        }
        cooldown += 1;

        //Tell enemies to attack hero closest to them
        foreach (GameObject obj in enemies)
        {
            // With no heroes, the spawner itself becomes the attack target.
            GameObject currentClosest = gameObject;
            // A hero farther than 10000 units from an enemy is never chosen.
            float closest = 10000;

            foreach (GameObject obj2 in heroes)
            {
                if (((obj.transform.position) - (obj2.transform.position)).magnitude < closest)
                {
                    closest = ((obj.transform.position) - (obj2.transform.position)).magnitude;
                    currentClosest = obj2;
                }
            }

            obj.GetComponent<Character>().SetAttackTarget(currentClosest);
        }

        for (int i = 0; i < enemies.Count; i++)
        {
            GameObject character = enemies[i];
            if (character.GetComponent<Character>().GetIsDead())
            {
                enemies.RemoveAt(i);
                Destroy(character, 0.25f);
            }
        }

        for (int i = 0; i < heroes.Count; i++)
        {
            GameObject character = heroes[i];
            if (character.GetComponent<Character>().GetIsDead())
            {
                heroes.RemoveAt(i);
                Destroy(character, 0.25f);
            }
        }

        if (selectedHero >= heroes.Count)
        {
            selectedHero = 0;
        }

        if (heroes.Count <= 0)
        {
            gameOverPanel.SetActive(true);

            if (Input.GetMouseButtonDown(0))
            {
                SceneManager.LoadScene("MainMenu");
            }
        }

        if(enemies.Count <= 0)
        {
            level += 1;
            SpawnEnemies();

            foreach(GameObject obj in heroes)
            {
                // With integer division, level 1 passes -5, level 2 passes -10 and level 3 passes
                // -15, the opposite sign to the damage that projectiles and telegraphs pass.
                obj.GetComponent<Character>().SetHealth(-10 * level / 2);
            }
        }
    }

    private void SpawnEnemies()
    {
        // The wave size always equals level, overwriting any Inspector value of numEnemies.
        numEnemies = level;
        for (int i = 0; i < numEnemies; i++)
        {
            Vector3 pos = new Vector3(Random.Range(-2f, 2f), Random.Range(0f, 5f), 0);
            GameObject newCharacter = Instantiate(character, pos, Quaternion.identity);

            newCharacter.GetComponent<Character>().SetType(Character.Type.Enemy);
            newCharacter.tag = "Enemy";
            enemies.Add(newCharacter);
        }

        ground.GetComponent<MeshRenderer>().material.color = Random.ColorHSV();
    }
}
