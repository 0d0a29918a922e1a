/*
 * Base class for ambient map effects. Manager subclasses call map_effect_go to start an endless
 * coroutine. Each cycle it activates the first inactive child, or none when all are active, then
 * waits Random.Range(min, max) tenths of a second. Effect subclasses call effect_setting to place
 * and size themselves around the camera.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class map_effect_manager : MonoBehaviour
{
    public GameObject _Main_camera;

    private void Awake()
    {
        _Main_camera = GameObject.Find("Main Camera");
    }

    public virtual void map_effect_go(int min, int max)
    {
        StartCoroutine(map_effect_start(min, max));
    }

    public IEnumerator map_effect_start(int min, int max)
    {
        // Read once, so children added after the loop starts are never activated.
        int child_num = transform.childCount;
        while (true)
        {
            for (int a = 0; a < child_num; a++)
            {
                if (transform.GetChild(a).gameObject.activeSelf == false)
                {
                    transform.GetChild(a).gameObject.SetActive(true);
                    break;
                }
            }
            float map_effect_time_ran = Random.Range(min, max) * 0.1f;

            yield return YieldInstructionCache.WaitForSeconds(map_effect_time_ran);
        }
    }

    public virtual void effect_setting(int min_y, int max_y, int min_scale, int max_scale)
    {
        float x, y, scale;
        Vector2 camera_pos = _Main_camera.transform.localPosition;
        // x spans −10.0 to +10.0 around the camera because 101 is exclusive; y and scale use the
        // caller's ranges in tenths and hundredths.
        x = Random.Range(-100, 101) * 0.1f + camera_pos.x;
        y = Random.Range(min_y, max_y) * 0.1f + camera_pos.y;

        transform.localPosition = new Vector3(x, y, 0);
        scale = Random.Range(min_scale, max_scale) * 0.01f;

        transform.localScale = new Vector3(scale, scale, 1);
    }
}
