/*
 * Goalkeeper component that only exposes a MovableObject reference.
 */
using UnityEngine;

public class Goalkeeper : MonoBehaviour
{
    public MovableObject movableObject;
}
