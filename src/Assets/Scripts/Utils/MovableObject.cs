/*
 * Moves its object at constant speed opposite the forward axis captured by Init; Move adds
 * velocity times delta time, so speed 10 and delta 0.02 move it 0.2 units.
 */
using UnityEngine;

public class MovableObject : MonoBehaviour
{
    public float speed;
    public bool resetOnDisable = true;
    public bool logDistance;

    Vector3 velocityVec;
    Vector3 dir;

    public void Init()
    {
        dir = -transform.forward;
        velocityVec = dir * speed;
    }

    public void Move(float deltaTime)
    {
        Vector3 currentPosition = transform.localPosition;

        currentPosition += velocityVec * deltaTime;
        transform.localPosition = currentPosition;
    }
}
