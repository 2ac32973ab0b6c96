/*
 * Places the track pieces of an endless road. Awake activates piece 0 at the origin, and each
 * Addtracknow call moves the next piece in the array Addeddistance further along z, wrapping back
 * to the first. The "firstTime" key is set in PlayerPrefs on the first run.
 */
using System;
using UnityEngine;

using Random = UnityEngine.Random;

public class Loopcontrol : MonoBehaviour
{
    public GameObject[] Alltracks;
    public static Loopcontrol Obj;
    public int Currenttracknumber;
    public int Addeddistance = 2000;
    private Vector3 Trackpos;

    private void Awake()
	{
		Obj = this;
		if (PlayerPrefs.GetInt("firstTime", 0) == 0) {
			Currenttracknumber = 0;
			PlayerPrefs.SetInt("firstTime", 1);
		} else {
			Currenttracknumber = Random.Range(0, Alltracks.Length); 
		}
        // Whichever branch ran, the first piece placed is Alltracks[0].
        Currenttracknumber = 0;
		Alltracks[Currenttracknumber].SetActive(true);
		Alltracks[Currenttracknumber].transform.position = Vector3.zero;
		Trackpos = Alltracks[Currenttracknumber].transform.position;
	}

	/// <summary>
	/// With 3 pieces, the index goes 0, 1, 2, 0. Each piece lands 2000 units past the last one
	/// placed, and its trigger is re-enabled so it can request the next piece again.
	/// </summary>
	public void Addtracknow()
	{
		if (Currenttracknumber < Alltracks.Length - 1) {
			Currenttracknumber++;
		} else {
			Currenttracknumber = 0;
		}
		Trackpos.z += Addeddistance;
		Trackpos.y = 0f;
		Alltracks[Currenttracknumber].SetActive(true);
		Alltracks[Currenttracknumber].transform.position = Trackpos;
        Alltracks[Currenttracknumber].GetComponent<Trackpiece>().Triggerobj.SetActive(true);
    }
}
