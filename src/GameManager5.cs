/*
 * Singleton holding the lane duel's shared state: per-lane positions and scales read by
 * Character5, Enemy5 and Projectile5, the lane being aimed at, and the lane objects that blink
 * during a charge. A second copy destroys its whole GameObject in Start.
 */
using UnityEngine;

public class GameManager5 : MonoBehaviour
{
    public static GameManager5 instance;

    public Vector2[] posByBase;
    public Vector2[] scaleByBase;
    public int[] drawOrderByBase;
    public int baseSelected;

    public GameObject[] AllURBasesAreBelongToUS;

    public Character5 character;

    public AudioClip projectileSFX;

    void Start()
    {
        if(instance == null) {
            instance = this;
        } else {
            Destroy(gameObject);
            return;
        }
    }

    public void SelectBaseToShoot(int i)
    {
        baseSelected = i;

        // SelectBaseToShoot must come before StopBlinking, which stops the tweens on whatever lane
        // baseSelected holds.
        iTween.FadeTo(AllURBasesAreBelongToUS[i], iTween.Hash("time", 0.2f, "alpha", 0.7f, "looptype", iTween.LoopType.pingPong));
    }

    public void StopBlinking()
    {
        iTween.Stop(AllURBasesAreBelongToUS[baseSelected]);
        iTween.FadeTo(AllURBasesAreBelongToUS[baseSelected], 1, 0.1f);
    }

    public void PlayProjectileSFX()
    {
        audio.PlayOneShot(projectileSFX);
    }
}
