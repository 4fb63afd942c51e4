/*
 * Pooled obstacle that GameManagerL04 places through activate. It plays a sound on coming into
 * view and disables itself, freeing its pool slot, once the player is more than 14 units to its
 * right.
 */
using UnityEngine;

public class EnemyL04 : MonoBehaviour
{
    public PlayerL04 player;

    void Start()
    {
        
    }

    void Update()
    {
        if (player.transform.position.x > transform.position.x + 14)
        {
            gameObject.SetActive(false);
        }
    }

    void OnBecameVisible()
    {
        AudioManagerL04.Instance.playObstacles();
    }

    public void activate(Vector3 position)
    {
        transform.position = position;
        gameObject.SetActive(true);
    }

    public void deactivate()
    {
        gameObject.SetActive(false);
    }
}
