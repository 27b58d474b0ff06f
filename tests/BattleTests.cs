/*
 * Drives the battle end to end through World's helpers, which start the scenes, advance whole
 * frames and read or write private fields by reflection. Most tests start from Battle(), then pin
 * each character in place with Calm so that the only thing that changes is what the test provokes.
 * Sounds are checked by capturing Console output with Listen before the action. Scene changes take
 * effect only after Engine.Frame, because SceneManager.LoadScene merely records the pending scene.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static World;

public class BattleTests
{
    [Fact]
    public void StartPlaysTheClickAndLoadsTheBattleWhileTheMenuLivesOn()
    {
        Scenes.Start();
        var sounds = Listen();
        // Listen must come before StartGame, or the click sound printed to the console would not
        // be captured.
        Scenes.menus.StartGame();
        Engine.Frame();

        Assert.Equal("SampleScene", SceneManager.activeScene);
        Assert.Contains("[sound] Menus plays", sounds.ToString());
        // The menu object must still be findable after the scene switch, so it outlives the scene
        // it came from.
        Assert.Contains(Scenes.menus, Object.FindObjectsOfType<Menus>());
    }

    [Fact]
    public void QuitPlaysTheClickAndQuitsAndEscapeQuitsFromTheBattle()
    {
        Scenes.Start();
        var sounds = Listen();
        Scenes.menus.QuitGame();
        // Quitting from the menu takes effect at once, without a frame, unlike the scene load.
        Assert.True(Application.hasQuit);
        Assert.Contains("[sound] Menus plays", sounds.ToString());

        Battle();
        // Battle() restarts the scenes, and this asserts that the earlier quit no longer counts.
        Assert.False(Application.hasQuit);
        Input.PressKey(KeyCode.Escape);
        Engine.Frame();
        Assert.True(Application.hasQuit);
    }

    [Fact]
    public void TheBattleOpensWithBlueHeroesBelowAndAFrozenRedEnemyAbove()
    {
        Scenes.Start();
        Scenes.menus.StartGame();
        // Two frames are enough for the heroes to exist, but the enemy and the level label only
        // show up after the third frame.
        Frames(2);
        var spawner = Object.FindObjectsOfType<Spawner>()[0];

        Assert.Equal(3, Heroes(spawner).Count);
        foreach (GameObject hero in Heroes(spawner))
        {
            Assert.Equal("Player", hero.tag);
            Assert.Equal(Color.blue, hero.GetComponent<SpriteRenderer>().color);
            Assert.InRange(hero.transform.position.x, -2f, 2f);
            Assert.InRange(hero.transform.position.y, -5f, 0f);
        }
        Assert.Equal(1, Get<int>(spawner, "level"));
        Assert.NotEqual(Color.white, Get<GameObject>(spawner, "ground").GetComponent<MeshRenderer>().material.color);

        Engine.Frame();
        Assert.Equal("Level 1", Scenes.levelText.text);
        GameObject enemy = Enemies(spawner).Single();
        Assert.Equal("Enemy", enemy.tag);
        Assert.Equal(Color.red, enemy.GetComponent<SpriteRenderer>().color);
        Assert.Equal(RigidbodyConstraints2D.FreezeAll, enemy.GetComponent<Rigidbody2D>().constraints);
        Assert.InRange(enemy.transform.position.y, 0f, 5f);
    }

    [Fact]
    public void HoldingTheButtonOrdersTheHeroesInTurnAndTheyStopWithinMinDistance()
    {
        var spawner = Battle();
        // Heroes stand in a row at x = -1, 0, 1 on y = -1, so a later moveTarget near y = -4 can
        // only come from the click.
        var heroes = Heroes(spawner).Select((hero, i) => Calm(hero, i - 1, -1)).ToList();
        Set(heroes[0], "minDistance", 1f);
        Set(heroes[0], "speed", 0.3f);
        // With maxCooldown 2 and cooldown 0, the orders below come three frames apart.
        Set(spawner, "maxCooldown", 2);
        Set(spawner, "cooldown", 0);

        // Pixel (200, 100) is the ground at (0, -4).
        Input.mousePosition = new Vector3(200, 100, 0);
        // The button stays held for ten frames, so the spawner keeps issuing orders and the
        // recorded frames show its cooldown cadence.
        Input.SetMouseButton(true);
        var orderedAt = new int[3];
        for (int frame = 1; frame <= 10; frame++)
        {
            Engine.Frame();
            for (int i = 0; i < 3; i++)
            {
                // The -3.9 threshold separates the clicked ground point (y = -4) from the Calm
                // target (y = -1). Only the first frame each hero gets its order is recorded.
                if (orderedAt[i] == 0 && Get<Vector3>(heroes[i], "moveTarget").y < -3.9f)
                {
                    orderedAt[i] = frame;
                }
            }
        }
        Input.SetMouseButton(false);
        Frames(20);

        // After three orders the selection has wrapped from hero 2 back to hero 0.
        Assert.Equal(new[] { 4, 7, 10 }, orderedAt);
        Assert.Equal(0, Get<int>(spawner, "selectedHero"));
        float distance = (heroes[0].transform.position - new Vector3(0, -4, 0)).magnitude;
        // With minDistance 1 and speed 0.3, the hero stops on the first step that brings it within
        // 1 of (0, -4). That step can go at most 0.3 past the limit, hence the range 0.7 to 1.
        Assert.InRange(distance, 0.7f, 1f);
        // Walking turns a hero about z alone, never upside down.
        Assert.All(heroes, hero => Assert.True(hero.transform.rotation.x == 0 && hero.transform.rotation.y == 0 && hero.transform.rotation.w > 0));
    }

    [Fact]
    public void AClickOnAnEnemyAimsTheHeroAndAClickOffTheGroundGivesNoMoveOrder()
    {
        var spawner = Battle();
        var heroes = Heroes(spawner).Select((hero, i) => Calm(hero, i - 1, -1)).ToList();
        // The enemy sits at (1, 3), where the click at pixel (250, 450) is expected to land.
        Character enemy = Calm(Enemies(spawner)[0], 1, 3);

        // A high cooldown stops the held button from issuing a second order during this frame.
        Set(spawner, "cooldown", 100);
        Input.mousePosition = new Vector3(250, 450, 0);
        Input.SetMouseButton(true);
        Engine.Frame();
        Input.SetMouseButton(false);
        // Clicking on an enemy sets both the aim and the move target of the hero whose turn it is.
        Assert.Equal(enemy.transform.position, Get<Vector3>(heroes[0], "attackTarget"));
        Assert.Equal(new Vector3(1, 3, 0), Get<Vector3>(heroes[0], "moveTarget"));

        // Pixel (10, 10) is left of and below the ground.
        Set(spawner, "cooldown", 100);
        Input.mousePosition = new Vector3(10, 10, 0);
        Input.SetMouseButton(true);
        Engine.Frame();
        // Hero 1's move target stays at its Calm position (0, -1), yet selectedHero still advances
        // to 2. A click off the ground uses up that hero's turn without moving it.
        Assert.Equal(new Vector3(0, -1, 0), Get<Vector3>(heroes[1], "moveTarget"));
        Assert.Equal(2, Get<int>(spawner, "selectedHero"));
    }

    [Fact]
    public void ShotsFlyAtTheTargetAndHurtOnlyTheOtherSide()
    {
        var spawner = Battle();
        // The shooter at (0, -1.5), the friendly hero at (0, 0.5) and the enemy at (0, 3) lie on
        // one vertical line, so the shot passes through an ally.
        Character shooter = Calm(Heroes(spawner)[0], 0, -1.5f);
        Character between = Calm(Heroes(spawner)[1], 0, 0.5f);
        Calm(Heroes(spawner)[2], -2, -4);
        Character enemy = Calm(Enemies(spawner)[0], 0, 3);

        shooter.SetAttackTarget(enemy.gameObject);
        // A cooldown above the attackSpeed of 1000 that Calm set makes the shooter fire on the
        // next frames.
        Set(shooter, "attackCooldown", 1001);
        Frames(2);
        Projectile shot = Object.FindObjectsOfType<Projectile>().Single();
        Assert.Equal(new Vector3(0, 1, 0), shot.gameObject.GetComponent<Rigidbody2D>().velocity.normalized);
        Frames(10);
        Assert.Empty(Object.FindObjectsOfType<Projectile>());
        int hit = shot.GetDamage();
        Assert.InRange(hit, 1, 2);
        Assert.Equal(100 - hit, Get<int>(enemy, "health"));
        Assert.Equal(100, Get<int>(shooter, "health"));
        // The ally in the line of fire and the shooter itself keep full health, so a shot hurts
        // only the other side.
        Assert.Equal(100, Get<int>(between, "health"));

        // The enemy aims at the closest hero, and its shot leaves the enemy unhurt; aiming leaves no objects behind.
        var objects = (HashSet<GameObject>)typeof(Engine).GetField("objects", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
        // The count of live engine objects, taken before the enemy fires, lets the final assertion
        // show that aiming and shooting leave nothing behind.
        int count = objects.Count;
        Set(enemy, "attackCooldown", 1001);
        Frames(2);
        // The nearest hero is `between`: it is 2.5 from the enemy, while the shooter is 4.5 away
        // and the third hero, at (-2, -4), is farther still.
        Assert.Equal(between.transform.position, Get<Vector3>(enemy, "attackTarget"));
        shot = Object.FindObjectsOfType<Projectile>().Single();
        Frames(4);
        Assert.Empty(Object.FindObjectsOfType<Projectile>());
        Assert.Equal(100 - shot.GetDamage(), Get<int>(between, "health"));
        Assert.Equal(100 - hit, Get<int>(enemy, "health"));
        Assert.Equal(100, Get<int>(shooter, "health"));
        Assert.Equal(count, objects.Count);
    }

    [Fact]
    public void ShotsComeEveryAttackSpeedPlusOneFramesAndExpireAfterTheirLifetime()
    {
        var spawner = Battle();
        Character shooter = Calm(Heroes(spawner)[0], 0, -1.5f);
        Calm(Heroes(spawner)[1], 2, 0);
        // The target at (0, -9) is far enough that no shot reaches it within its lifetime, so
        // shots can only expire.
        Character target = Calm(Heroes(spawner)[2], 0, -9);
        Calm(Enemies(spawner)[0], -2, 4);
        shooter.SetAttackTarget(target.gameObject);
        // With attackSpeed 3, the first shot appears on the fifth frame and the next one four
        // frames later: one shot every attackSpeed + 1 frames.
        Set(shooter, "attackSpeed", 3);

        Frames(4);
        Assert.Empty(Object.FindObjectsOfType<Projectile>());
        Engine.Frame();
        Projectile first = Object.FindObjectsOfType<Projectile>().Single();
        Frames(4);
        Assert.Equal(2, Object.FindObjectsOfType<Projectile>().Length);

        // Raising attackSpeed stops new shots, so only the first one ages from here.
        Set(shooter, "attackSpeed", 1000);
        int lifetime = Get<int>(first, "lifetime");
        Assert.InRange(lifetime, 10, 49);
        // The first shot is still present lifetime + 1 frames after the frame it appeared in and
        // is gone one frame later. With a lifetime of 20, it survives 21 frames and disappears on
        // the 22nd.
        Frames(lifetime - 3);
        Assert.Contains(first, Object.FindObjectsOfType<Projectile>());
        Engine.Frame();
        Assert.DoesNotContain(first, Object.FindObjectsOfType<Projectile>());
        Assert.Equal(100, Get<int>(target, "health"));
    }

    [Fact]
    public void AnEnemyTelegraphWarnsThenHurtsTheHeroesInsideEachFrameThenGoes()
    {
        var spawner = Battle();
        Character inside = Calm(Heroes(spawner)[0], 0, 3);
        Character leaving = Calm(Heroes(spawner)[1], 0.2f, 3);
        Character outside = Calm(Heroes(spawner)[2], 2, -4);
        Character enemy = Calm(Enemies(spawner)[0], 0, 3);
        // maxUltimate 0 makes the enemy use its area attack on the next frame. Restoring 1000
        // afterwards keeps it to a single telegraph.
        Set(enemy, "maxUltimate", 0);
        Set(enemy, "ultimateCooldown", 1);
        Engine.Frame();
        Set(enemy, "maxUltimate", 1000);
        Engine.Frame();

        Telegraph telegraph = Object.FindObjectsOfType<Telegraph>().Single();
        Assert.Equal(new Color(1, 0, 0, 100f / 255f), telegraph.gameObject.GetComponent<SpriteRenderer>().color);
        // Both heroes near the enemy were captured when the telegraph appeared. `leaving` is moved
        // out right after, to show that only the heroes still inside are hurt.
        Assert.Equal(new[] { inside, leaving }, Get<List<Character>>(telegraph, "characters"));
        Calm(leaving.gameObject, -2, -4);

        int warning = 0;
        // While the red channel is above zero the telegraph is only a warning. That phase lasts
        // lifetime + 1 frames, and health is untouched throughout.
        for (; telegraph.gameObject.GetComponent<SpriteRenderer>().color.r > 0; warning++)
        {
            Assert.Equal(100, Get<int>(inside, "health"));
            Engine.Frame();
        }
        Assert.Equal(Get<int>(telegraph, "lifetime") + 1, warning);
        Assert.Equal(new Color(0, 0, 0, 100f / 255f), telegraph.gameObject.GetComponent<SpriteRenderer>().color);

        int damage = Get<int>(telegraph, "damage");
        // Once black, the telegraph deals `damage` every frame until it is gone. That gives
        // hitTime + 1 hits in all.
        for (int hits = 1; Object.FindObjectsOfType<Telegraph>().Length > 0; hits++)
        {
            Assert.Equal(100 - hits * damage, Get<int>(inside, "health"));
            Engine.Frame();
        }
        Assert.Equal(100 - (Get<int>(telegraph, "hitTime") + 1) * damage, Get<int>(inside, "health"));
        Assert.Equal(100, Get<int>(leaving, "health"));
        Assert.Equal(100, Get<int>(outside, "health"));
        // The enemy sits at the centre of its own telegraph and is unhurt.
        Assert.Equal(100, Get<int>(enemy, "health"));
    }

    [Fact]
    public void TheDeadSoundOnceAndGoAndAnEmptyFieldBringsALargerWaveAndHealsTheHeroes()
    {
        var spawner = Battle();
        var heroes = Heroes(spawner).Select((hero, i) => Calm(hero, i - 1, -3)).ToList();
        Character enemy = Calm(Enemies(spawner)[0], 0, 3);
        Color ground = Get<GameObject>(spawner, "ground").GetComponent<MeshRenderer>().material.color;
        var sounds = Listen();

        // Setting 100 damage on a character that Calm gave 100 health kills it.
        enemy.SetHealth(100);
        Frames(2);
        Assert.Equal(2, Get<int>(spawner, "level"));
        Assert.Equal(2, Enemies(spawner).Count);
        // Clearing the field raises the level to 2, brings two enemies and heals each hero from
        // 100 to 110.
        Assert.All(heroes, hero => Assert.Equal(110, Get<int>(hero, "health")));
        Assert.NotEqual(ground, Get<GameObject>(spawner, "ground").GetComponent<MeshRenderer>().material.color);

        // The dead enemy stays findable for 13 frames after the kill and is removed on the 14th.
        // Its death sound is printed only once in that time.
        Frames(11);
        Assert.Contains(enemy, Object.FindObjectsOfType<Character>());
        Engine.Frame();
        Assert.DoesNotContain(enemy, Object.FindObjectsOfType<Character>());
        Assert.Single(sounds.ToString().Split('\n'), line => line == "[sound] Character plays");
    }

    [Fact]
    public void WithNoHeroLeftTheGameOverPanelShowsAndAClickGoesBackToTheMenu()
    {
        var spawner = Battle();
        // The loop runs over a copy, so it does not depend on when the spawner drops dead heroes
        // from its own list.
        foreach (GameObject hero in Heroes(spawner).ToList())
        {
            Calm(hero, 0, -3).SetHealth(200);
        }
        Frames(3);
        Assert.Empty(Heroes(spawner));
        Assert.True(Scenes.gameOverPanel.activeInHierarchy);
        Assert.Equal("SampleScene", SceneManager.activeScene);

        Input.SetMouseButton(true);
        // The click on the game-over panel loads MainMenu, which becomes active at the end of this
        // frame.
        Engine.Frame();
        Assert.Equal("MainMenu", SceneManager.activeScene);
    }
}
