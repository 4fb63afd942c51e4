/*
 * Shows the object only if the finished-level count exceeds ID, then keeps cycling its animation
 * clips at random.
 */
using UnityEngine;

public class AnimationRandom : MonoBehaviour
{
    public int ID = 0;
    public int ANIMAX = 3;

    void Start()
    {
        animation.Play("Anim1");
        int statsMax = Prefs.Get(Prefs.Type.LevelFinished);
        Debug.Log(statsMax);
        if(statsMax>=5)
            statsMax = 6;
        for (int i = 0; i <= statsMax; i++)
        {
            if (i > ID)
                gameObject.SetActive(true);
            else
                gameObject.SetActive(false);
        }
    }

    void FixedUpdate()
    {
        if (!animation.isPlaying)
        {
            // Rolls 1..5; with ANIMAX 3, rolls of 4 or 5 become 1, so Anim1 plays three times in
            // five.
            int rand = Random.Range(0, 5) + 1;
            if (rand > ANIMAX) rand = 1;
            animation.CrossFade("Anim" + rand);
        }
    }
}
