/*
 * Caches its object's CircleCollider2D in Awake for other scripts.
 */
using UnityEngine;

public class Dorothy_mag : MonoBehaviour
{
	public CircleCollider2D circle;
    void Awake()
    {
		circle = GetComponent<CircleCollider2D>();
    }
}
