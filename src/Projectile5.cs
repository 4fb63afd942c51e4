/*
 * Reusable projectile used by both sides. Reset aims it from its current position at a target,
 * with one of three speeds, and turns it to face that way. Update flips it vertically every 0.1
 * seconds. Any two projectiles that touch both disappear.
 */
using UnityEngine;

public class Projectile5 : MonoBehaviour
{
    public float[] speed;
    private float animationTimer;

    void Update()
    {
        if(Time.time > animationTimer) {
            animationTimer = Time.time + 0.1f;

            transform.localScale = new Vector3(transform.localScale.x, -1 * transform.localScale.y, transform.localScale.z);
        }
    }

	public void Reset(Vector3 target, int level)
    {
        // Clamping keeps the level a valid index into speed, which needs at least three entries.
        level = Mathf.Clamp(level, 0, 2);
        rigidbody2D.velocity = (target-transform.position).normalized * speed[level];
        float angle = Mathf.Atan2(target.y - transform.position.y, target.x - transform.position.x) * Mathf.Rad2Deg;

        transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);


        // Matches the target to a lane by exact x. When none matches, as for shots at the enemy,
        // the sorting order stays as it was.
        for(int i = 0; i < 3; i++) {
            if(GameManager5.instance.posByBase[i].x == target.x) {
                GetComponent<SpriteRenderer>().sortingOrder = i-1;
            }
        }
    }

	void OnTriggerEnter2D(Collider2D other)
	{
        if(other.tag == "EnemyProjectile" || other.tag == "CharacterProjectile") {
            gameObject.SetActive(false);
            other.gameObject.SetActive(false);
            GameManager5.instance.PlayProjectileSFX();
        }
	}
}
