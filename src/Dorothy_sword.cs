/*
 * Holds a public sword_bool flag, which is reset to false on Start.
 */
using UnityEngine;

public class Dorothy_sword : MonoBehaviour
{
    public bool sword_bool = false;
    void Start()
    {
        sword_bool = false;
    }
}
