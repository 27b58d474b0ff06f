/*
 * Unity component for a character's targets, type, health and status, read and written through
 * small getter and setter methods.
 */
using UnityEngine;
using Type = Character.Type;

public class Character : MonoBehaviour
{
    public enum Type
    {
        Hero,
        Enemy,
    }

    public void SetAttackTarget(GameObject attackTarget) { }

    public void SetMoveTarget(Vector3 moveTarget) { }

    public void SetType(Type type) { }

    public void SetHealth(int damage) { }

    /// <summary>
    /// This hides object.GetType, so only calls made through a Character reference reach it.
    /// </summary>
    public Type GetType() { return Type.Hero; }

    public bool GetClicked() { return false; }

    public bool GetIsDead() { return false; }
}
