using UnityEngine;

/// <summary>
/// An enemy's health; it is dead at hp <= 0.
/// </summary>
public class Status : MonoBehaviour
{
    public float hp = 100;
}
