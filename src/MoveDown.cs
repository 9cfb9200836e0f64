using UnityEngine;

/// <summary>
/// Takes the place of physics for a hero hit by an obstacle: moves him down each frame and keeps
/// the point where the fall began.
/// </summary>
public class MoveDown : MonoBehaviour
{
    public float speed = 10f;

    [HideInInspector]
    public Vector3 pointStart;

    void Awake ()
    {
        pointStart = transform.position;
    }

    void Update ()
    {
        transform.position = transform.position + Vector3.down * speed * Time.deltaTime;
    }
}
