using UnityEngine;

/// <summary>
/// Spins the object around its Z axis by speed degrees per second.
/// </summary>
public class Rotation : MonoBehaviour
{
    public float speed = 1; 
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        transform.Rotate(0,0, Time.deltaTime * speed);
    }
}
