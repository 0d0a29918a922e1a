using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Black overlay that ends a scene: go() fades it in and then loads build index 1, the Loading
/// scene, which opens next_scene_name.
/// </summary>
public class start_black : MonoBehaviour
{
    private SpriteRenderer spriteRenderer;
    private float a;

    void Awake()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
    }

    public void go()
    {
        a = 0;
        spriteRenderer.color = new Color(1f, 1f, 1f, a);
        StartCoroutine("black_in");
    }

    /// <summary>
    /// 0.03 alpha per frame, about 34 frames to full black.
    /// </summary>
    public IEnumerator black_in()
    {
        while (a < 1f)
        {
            yield return null;
            a += 0.03f;
            spriteRenderer.color = new Color(1f, 1f, 1f, a);
        }
        SceneManager.LoadScene(1);
    }
}
