/*
 * Holds a reference to a track piece's trigger object, which Loopcontrol re-enables each time it
 * moves the piece forward.
 */
using UnityEngine;

public class Trackpiece : MonoBehaviour
{
    public GameObject Triggerobj;
}
