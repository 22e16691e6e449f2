/*
 * Turns this object to face target's starting position, then orbits that fixed point about the
 * world up axis at 40 degrees per second.
 */
using UnityEngine;

public class RotateAroundCamera: MonoBehaviour {
    public Transform target;
    private Vector3 point;
    private float speed=40f;



    void Start() {
        point = target.transform.position;
        transform.LookAt(point);
    }

    void Update() {
        transform.RotateAround(point, new Vector3(0.0f, 1.0f, 0.0f), Time.deltaTime * speed);
    }
}
