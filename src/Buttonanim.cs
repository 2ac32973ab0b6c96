/*
 * Pops the object in from zero scale after delayvalue seconds each time it is enabled.
 */
using UnityEngine;

public class Buttonanim : MonoBehaviour {
    public float delayvalue = 1;
    private void OnEnable()
    {
        iTween.ScaleFrom(gameObject, iTween.Hash("x", 0, "y", 0, "time", 0.5f, "delay", delayvalue, "easetype", "easeoutback"));
    }
    private void OnDisable()
    {
        // Resets scale so a tween cut short on disable cannot leave the object shrunk.
        transform.localScale = Vector3.one;
        iTween.Stop(gameObject);
    }

	
}
