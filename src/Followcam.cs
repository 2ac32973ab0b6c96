/*
 * Places the camera each frame at a fixed offset behind and above Playeobj, without rotation or
 * smoothing.
 */
using UnityEngine;

public class Followcam : MonoBehaviour
{
    public float Distance;
    public float Height;

    public GameObject Playeobj;

    void Start()
    {

    }

    void Update()
    {
        Vector3 pos = Playeobj.transform.position;
        pos.z -= Distance;
        pos.y += Height;
        transform.position = pos;
    }
}
