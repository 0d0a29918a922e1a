/*
 * Initializes the IgaworksUnityPluginAOS plugin when this object awakes.
 */
using UnityEngine;
using IgaworksUnityAOS;
public class IGAW_Init : MonoBehaviour
{
    void Awake()
    {
        IgaworksUnityPluginAOS.InitPlugin();
    }
}
