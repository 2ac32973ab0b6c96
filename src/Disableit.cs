/*
 * Deactivates its GameObject Timedelay seconds after each time it is enabled.
 */
using UnityEngine;

public class Disableit : MonoBehaviour
{

    public float Timedelay = 2.0f;

    void OnEnable()
    {
        Invoke("Disableitnow", Timedelay);
    }

    void Disableitnow()
    {
        gameObject.SetActive(false);
    }
}
