/*
 * Spins the object about its z axis every frame at speed degrees per second.
 */
using UnityEngine;

public class RotateForever: MonoBehaviour
{
    public float speed = 1f;
    void Update(){
    
        transform.Rotate(new Vector3(0f, 0f, Time.deltaTime * speed));
    }
}
