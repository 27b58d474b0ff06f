using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

// The engine stand-in is one world, so the tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the example's scenes on the stand-in's frame loop and reads the serialised fields.
/// </summary>
static class World
{
    /// <summary>
    /// SampleScene after its first frames: three heroes and one started enemy.
    /// </summary>
    public static Spawner Battle()
    {
        Scenes.Start();
        Scenes.menus.StartGame();
        Frames(3);
        return Object.FindObjectsOfType<Spawner>()[0];
    }

    public static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            Engine.Frame();
        }
    }

    public static T Get<T>(object obj, string field)
    {
        return (T)Field(obj, field).GetValue(obj);
    }

    public static void Set(object obj, string field, object value)
    {
        Field(obj, field).SetValue(obj, value);
    }

    private static FieldInfo Field(object obj, string field)
    {
        return obj.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
    }

    public static List<GameObject> Heroes(Spawner spawner)
    {
        return Get<List<GameObject>>(spawner, "heroes");
    }

    public static List<GameObject> Enemies(Spawner spawner)
    {
        return Get<List<GameObject>>(spawner, "enemies");
    }

    /// <summary>
    /// Puts a character at (x, y) to stay, with 100 health, and no shot or area attack for a long while.
    /// </summary>
    public static Character Calm(GameObject obj, float x, float y)
    {
        var character = obj.GetComponent<Character>();
        obj.transform.position = new Vector3(x, y, 0);
        character.SetMoveTarget(obj.transform.position);
        Set(character, "attackSpeed", 1000);
        Set(character, "attackCooldown", 0);
        Set(character, "maxUltimate", 1000);
        Set(character, "ultimateCooldown", 0);
        Set(character, "health", 100);
        return character;
    }

    public static StringWriter Listen()
    {
        var output = new StringWriter();
        System.Console.SetOut(output);
        return output;
    }
}
