/*
 * Moves its object each frame by moveSpeed units per second, starting still.
 */
using UnityEngine;

public class CameraMove : MonoBehaviour
{
    public Vector2 moveSpeed;

    void Start()
    {
        moveSpeed = Vector2.zero;
    }

    void Update()
    {

        transform.Translate(moveSpeed * Time.deltaTime);
    }
}
