/*
 * Builds the game's two scenes in code and registers them with SceneManager under their names.
 * MainMenu gets one Menus object. SampleScene gets a camera, a ground box, the level text, a
 * hidden game-over panel and an inactive Prefabs object holding the projectile, telegraph and
 * character prefabs, and a Spawner is handed these. Non-public fields are filled by reflection
 * through Set. The static fields keep the handles Program uses to drive and print the game.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The host's part: the two scenes and their prefabs, built in code as the editor would have
/// stored them, with the values that make the game playable.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// These are refreshed only when their scene's builder runs; after a scene change they still
    /// point at the removed objects of the old scene.
    /// </summary>
    public static Menus menus;
    public static TextMeshProUGUI levelText;
    public static GameObject gameOverPanel;

    /// <summary>
    /// A new world with the scenes registered and MainMenu loaded.
    /// </summary>
    public static void Start()
    {
        Engine.Reset();
        SceneManager.AddScene("MainMenu", MainMenu);
        SceneManager.AddScene("SampleScene", SampleScene);
        // Engine.Frame applies a pending load at the end of the frame: it removes root objects not
        // kept and runs the scene's builder, so MainMenu's objects exist only after this frame.
        SceneManager.LoadScene("MainMenu");
        Engine.Frame();
    }

    private static void MainMenu()
    {
        var menu = new GameObject("Menus");
        menus = Set(menu.AddComponent<Menus>(), "audioSource", menu.AddComponent<AudioSource>());
    }

    private static void SampleScene()
    {
        var camera = new GameObject("Main Camera").AddComponent<Camera>();
        camera.transform.position = new Vector3(0, 0, -10);
        camera.orthographicSize = 6;
        camera.pixelWidth = 400;
        camera.pixelHeight = 600;

        // The ground's front face is at z = 0, where the characters stand.
        var ground = new GameObject("Ground");
        ground.AddComponent<MeshRenderer>();
        ground.AddComponent<BoxCollider>();
        ground.transform.position = new Vector3(0, 0, 0.5f);
        // Scaled from the unit box, the ground spans x from -3 to 3, y from -5.5 to 5.5 and z from
        // 0 to 1.
        ground.transform.localScale = new Vector3(6, 11, 1);

        levelText = new GameObject("Level Text").AddComponent<TextMeshProUGUI>();
        gameOverPanel = new GameObject("Game Over Panel");
        gameOverPanel.SetActive(false);

        // Prefabs are assets: under an inactive object they take no part in frames.
        var assets = new GameObject("Prefabs");
        assets.SetActive(false);

        var projectile = Part("Projectile", assets.transform);
        projectile.AddComponent<Projectile>();
        projectile.AddComponent<Rigidbody2D>();
        projectile.AddComponent<CircleCollider2D>();
        // Collider2D takes half the scale as its radius, so the projectile's circle has radius
        // 0.1, while the unscaled character's circle has radius 0.5.
        projectile.transform.localScale = new Vector3(0.2f, 0.2f, 0.2f);

        var circle = Telegraph("Circle Telegraph", true, assets.transform);
        circle.AddComponent<CircleCollider2D>();
        var box = Telegraph("Box Telegraph", false, assets.transform);
        box.AddComponent<BoxCollider2D>();

        // Three noses and three hairstyles sit under the inactive Prefabs object; every model is
        // passed the same two lists.
        List<GameObject> noses = Enumerable.Range(0, 3).Select(i => Mesh("Nose " + i, assets.transform)).ToList();
        List<GameObject> hairstyles = Enumerable.Range(0, 3).Select(i => Mesh("Hair " + i, assets.transform)).ToList();

        var character = Part("Character", assets.transform);
        var models = new List<GameObject>();
        for (int i = 0; i < 3; i++)
        {
            // Each of the three models is built inactive with its own face. CopyObjects carries
            // the active flag, so in copies of the character the models stay hidden until
            // something activates one.
            models.Add(Model("Model " + i, character.transform, noses, hairstyles));
        }
        // The telegraph list holds the circle first and the box second.
        Set(character.AddComponent<Character>(), "spriteRenderer", character.AddComponent<SpriteRenderer>(), "projectile", projectile,
            "telegraphs", new List<GameObject> { circle, box }, "models", models, "rigidbody2D", character.AddComponent<Rigidbody2D>(),
            "audioSource", character.AddComponent<AudioSource>(), "minDistance", 0.1f, "projectileSpeed", 1250);
        character.AddComponent<CircleCollider2D>();

        // The character prefab refers to the projectile and telegraph prefabs. Copy remaps only
        // references inside the copied hierarchy, so a spawned character still points at these
        // prefabs.
        Set(new GameObject("Spawner").AddComponent<Spawner>(), "camera", camera, "character", character, "ground", ground,
            "levelText", levelText, "gameOverPanel", gameOverPanel, "numHeroes", 3, "maxCooldown", 0);
    }

    private static GameObject Telegraph(string name, bool isCircle, Transform parent)
    {
        var telegraph = Part(name, parent);
        Set(telegraph.AddComponent<Telegraph>(), "spriteRenderer", telegraph.AddComponent<SpriteRenderer>(), "lifetime", 50,
            "hitTime", 5, "size", 4, "isCircle", isCircle);
        return telegraph;
    }

    private static GameObject Model(string name, Transform parent, List<GameObject> noses, List<GameObject> hairstyles)
    {
        var model = Mesh(name, parent);
        // Because it is inactive from the start, its behaviours get no Awake and no Update, here
        // or in copies, until the model is activated.
        model.SetActive(false);
        var face = Part("Face", model.transform).AddComponent<FaceManager>();
        // These are placeholder lists of 15 eyebrows, 11 scleras, 4 pupils and 10 mouths.
        face.eyebrowSprites = Sprites("eyebrow", 15);
        face.scleraSprites = Sprites("sclera", 11);
        face.pupilSprites = Sprites("pupil", 4);
        face.mouthSprites = Sprites("mouth", 10);
        // Each call creates a child of the face with a SpriteRenderer, stores the child in the out
        // field and returns the renderer for the matching sprite field.
        face.leftEyebrowSprite = Sprite("Left Eyebrow", face, out face.leftEyebrow);
        face.leftScleraSprite = Sprite("Left Sclera", face, out face.leftSclera);
        face.leftPupilSprite = Sprite("Left Pupil", face, out face.leftPupil);
        face.rightEyebrowSprite = Sprite("Right Eyebrow", face, out face.rightEyebrow);
        face.rightScleraSprite = Sprite("Right Sclera", face, out face.rightSclera);
        face.rightPupilSprite = Sprite("Right Pupil", face, out face.rightPupil);
        face.mouthSprite = Sprite("Mouth", face, out face.mouth);
        Set(model.AddComponent<CharacterVisuals>(), "skin", model.GetComponent<MeshRenderer>(), "faceManager", face,
            "noses", noses, "hairstyles", hairstyles, "noseShadeValue", 0.2f);
        return model;
    }

    private static SpriteRenderer Sprite(string name, FaceManager face, out GameObject part)
    {
        part = Part(name, face.transform);
        return part.AddComponent<SpriteRenderer>();
    }

    // Blank placeholders named after their list and index.
    private static List<Sprite> Sprites(string name, int count)
    {
        return Enumerable.Range(0, count).Select(i => new Sprite(name + " " + i)).ToList();
    }

    private static GameObject Mesh(string name, Transform parent)
    {
        var mesh = Part(name, parent);
        mesh.AddComponent<MeshRenderer>();
        return mesh;
    }

    private static GameObject Part(string name, Transform parent)
    {
        var part = new GameObject(name);
        // The parent is set before any behaviour is added, so parts under the inactive Prefabs
        // object get no Awake when AddComponent calls Wake.
        part.transform.parent = parent;
        return part;
    }

    // Fills serialised fields, given as name and value pairs, as the editor would.
    private static T Set<T>(T component, params object[] fields)
    {
        for (int i = 0; i < fields.Length; i += 2)
        {
            // Arguments come in name and value pairs. Each name must be a non-public instance
            // field found on T; otherwise GetField gives null and the call throws. An odd count
            // throws on the missing value.
            typeof(T).GetField((string)fields[i], BindingFlags.Instance | BindingFlags.NonPublic).SetValue(component, fields[i + 1]);
        }
        return component;
    }
}
