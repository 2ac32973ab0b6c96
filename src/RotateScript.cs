/*
 * Spins the object about local Y at 50 degrees per second, times counterwise; -1 reverses it.
 */
using UnityEngine;

public class RotateScript : MonoBehaviour {
    public int counterwise = 1;
	void Start () {
	
	}
	
	void Update () {

        transform.Rotate(0, 50 * Time.deltaTime *counterwise , 0);
	}
}
