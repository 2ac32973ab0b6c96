/*
 * Spins the object every frame at RoteationSpeed degrees per second, about its local Z axis when
 * mb_ZAxis is set, otherwise its local Y axis.
 */
using UnityEngine;

public class RotateObject : MonoBehaviour {
     public float RoteationSpeed;
    public bool mb_ZAxis;
	void Start () {
	
	}
	
	void Update () {
        if (mb_ZAxis)
        {
            transform.Rotate(Vector3.forward * RoteationSpeed * Time.deltaTime);
        }
        else
        {
            transform.Rotate(Vector3.up * RoteationSpeed * Time.deltaTime);
        }
	}
}
