using UnityEngine;

public class iron_spike_col : MonoBehaviour {
    //플레이어와 충돌시 부모 오브젝트의 iron_spike  shot()함수 발동
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.name == "Dorothy")
        {
            // Requires an iron_spike component on the parent.
            transform.parent.GetComponent<iron_spike>().shot();
        }
    }
}
