/*
 * Puts the object at a random x from 0 to 1.7 in 0.1 steps on Awake and on each init call. The
 * integer Random.Range excludes 18.
 */
using UnityEngine;

public class alchemy_bar_perfect : MonoBehaviour
{
    float x;

    private void Awake()
    {
        init();
    }

    public void init()
    {
        x = Random.Range(0, 18) * 0.1f;
        transform.localPosition = new Vector3(x, 0, -0.15f);
    }

}
