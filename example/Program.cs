/*
 * Drives the game from standard input. After Scenes.Start loads MainMenu, each line is matched
 * against a small set of commands: start, quit, click x y, key Escape and wait n. A matched
 * command becomes input or menu calls plus engine frames, and then the screen is printed as text.
 * An unmatched line prints a message and changes nothing.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

// The start: runs the game on the stand-in engine, one command a line from standard input, and
// prints the screen as text after each.
Scenes.Start();
Print();
string line;
// hasQuit is checked before reading, so a quit during the last command ends the loop without
// waiting for another line.
while (!Application.hasQuit && (line = Console.ReadLine()) != null)
{
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    string scene = SceneManager.activeScene;
    // start and quit act only while MainMenu is the active scene; in any other scene they fall
    // through to the unknown-command branch.
    if (words is ["start"] && scene == "MainMenu")
    {
        Scenes.menus.StartGame();
        Engine.Frame();
    }
    else if (words is ["quit"] && scene == "MainMenu")
    {
        Scenes.menus.QuitGame();
    }
    else if (words is ["click", var x, var y] && int.TryParse(x, out int px) && int.TryParse(y, out int py))
    {
        // The button is down for exactly one frame: SetMouseButton(true) raises the
        // pressed-this-frame flag, the frame sees it, and EndFrame clears it. The release then
        // follows before the next command.
        Input.mousePosition = new Vector3(px, py, 0);
        Input.SetMouseButton(true);
        Engine.Frame();
        Input.SetMouseButton(false);
    }
    else if (words is ["key", "Escape"])
    {
        Input.PressKey(KeyCode.Escape);
        Engine.Frame();
    }
    else if (words is ["wait", var n] && uint.TryParse(n, out uint frames))
    {
        // For example, "wait 50" runs 50 frames, which is 1 second of engine time at 0.02 s each;
        // it stops early if the game quits.
        for (uint i = 0; i < frames && !Application.hasQuit; i++)
        {
            Engine.Frame();
        }
    }
    else
    {
        Console.WriteLine("unknown command: " + line);
        continue;
    }
    // A scene that has just loaded shows after its first frame.
    if (SceneManager.activeScene != scene && !Application.hasQuit)
    {
        // The frame that loads a scene builds it at the frame's end, so without this extra frame
        // the new scene's Start and Update would not yet have run when it is printed.
        Engine.Frame();
    }
    if (!Application.hasQuit)
    {
        Print();
    }
}

static void Print()
{
    Console.WriteLine("--- " + SceneManager.activeScene + " ---");
    if (SceneManager.activeScene == "MainMenu")
    {
        Console.WriteLine("[ Start ]  [ Quit ]");
        return;
    }
    Console.WriteLine(Scenes.levelText.text + ", game over panel " + (Scenes.gameOverPanel.activeInHierarchy ? "shows" : "hidden"));
    // Only objects active in the hierarchy are found, so the prefabs under the inactive Prefabs
    // object are never listed.
    foreach (Character character in UnityEngine.Object.FindObjectsOfType<Character>())
    {
        // This is null when no active face lies under the character, for example while all its
        // models are inactive; the face part of the line is then left out.
        FaceManager face = character.gameObject.GetComponentInChildren<FaceManager>();
        Console.WriteLine($"{character.GetType()}{(character.GetIsDead() ? " (dead)" : "")} at {character.transform.position}"
            + $" ring {character.gameObject.GetComponent<SpriteRenderer>().color}"
            + $" skin {character.gameObject.GetComponentInChildren<MeshRenderer>()?.material.color}"
            + (face == null ? "" : $" face {face.leftEyebrowSprite.sprite?.name}, {face.leftScleraSprite.sprite?.name}, {face.leftPupilSprite.sprite?.name};"
                + $" {face.rightEyebrowSprite.sprite?.name}, {face.rightScleraSprite.sprite?.name}, {face.rightPupilSprite.sprite?.name}; {face.mouthSprite.sprite?.name}"));
    }
    foreach (Projectile projectile in UnityEngine.Object.FindObjectsOfType<Projectile>())
    {
        Console.WriteLine($"projectile at {projectile.transform.position} scale {projectile.transform.localScale}");
    }
    foreach (Telegraph telegraph in UnityEngine.Object.FindObjectsOfType<Telegraph>())
    {
        Console.WriteLine($"telegraph at {telegraph.transform.position} scale {telegraph.transform.localScale}"
            + $" colour {telegraph.gameObject.GetComponent<SpriteRenderer>().color}");
    }
}
