/*
 * Unity component that holds one public Character reference, which can be set in the Inspector.
 */
using UnityEngine;

public class Telegraph : MonoBehaviour
{
    public Character character;
}
