/*
 * Unity component with parameterless public StartGame and QuitGame methods that UI events can
 * call.
 */
using UnityEngine;

public class Menus : MonoBehaviour
{
    public void StartGame() { }

    public void QuitGame() { }
}
