/*
 * Controls the player in a three-lane duel. A touch in one of three screen bands tweens the
 * character to that lane. Taps on the enemy spend magic points to fire a single reusable
 * projectile, and taps on falling stars add points. Lane positions, scales and the shared audio
 * source come from the GameManager5 singleton. A hit by an enemy projectile ends the run with a
 * popup, while Win saves the points and loads the completion scene.
 */
using UnityEngine;

public class Character5 : MonoBehaviour
{
    public GameObject negativeFeedbackPopUp;
    public GameObject pauseButton;
    public GameObject displayFlash;
    /// <summary>
    /// Filled in Start in top, middle, bottom order, so index 0 is the top lane. Each rect spans x
    /// 0 to 0.5, with y bands 0.45 to 0.7, 0.25 to 0.45 and 0 to 0.25.
    /// </summary>
    private Rect[] touchArea;
    Rect topTouchArea = new Rect(0f, 0.45f, 0.5f, 0.25f);
    Rect midTouchArea = new Rect(0f, 0.25f, 0.5f, 0.2f);
    Rect botTouchArea = new Rect(0f, 0f, 0.5f, 0.25f);
    public TextMesh pointsDisplay;
    public GameObject projectile;
    public int magicCost;
    /// <summary>
    /// Starts in the middle lane, so a first touch on the middle band is ignored as a no-op.
    /// </summary>
    private int currentBase = 1;
    private int magicPoints;

    public AudioClip magicSFX;
    public AudioClip attackSFX;
    public AudioClip hitSFX;
    public AudioClip jumpSFX;

    void Start()
    {
        touchArea = new Rect[]{topTouchArea, midTouchArea, botTouchArea};
        pointsDisplay.text = magicPoints.ToString();

        iTween.ColorTo(displayFlash, iTween.Hash("a", 0.1f, "time", 0.3f, "looptype", iTween.LoopType.pingPong));
    }

    void Update()
    {
        if(Time.timeScale == 0f) {
            return;
        }

        // Only the first band with a new touch this frame is used; the break keeps two touches
        // from moving the character twice in one frame.
        for(int i = 0; i < 3; i++) {
            if(InputManager.Check(touchArea[i], TouchPhase.Began)) {
                ChangeBase(i);

                break;
            }
        }
    }

    private void ChangeBase(int newBase)
    {
        // Out-of-range indices and the lane already occupied are ignored, so no jump sound plays
        // and no tween starts.
        if(newBase < 0 || newBase > 2 || newBase == currentBase)
            return;

        GameManager5.instance.audio.PlayOneShot(jumpSFX);

        iTween.MoveTo(gameObject, GameManager5.instance.posByBase[newBase], 0.3f);
        iTween.ScaleTo(gameObject, GameManager5.instance.scaleByBase[newBase], 0.3f);
        currentBase = newBase;
        // Maps lanes 0, 1, 2 to sorting orders -1, 0, 1. Projectile5 uses the same mapping, so the
        // character and shots aimed at its lanes layer alike.
        GetComponent<SpriteRenderer>().sortingOrder = newBase-1;
    }
    

    public void Cast(Vector3 target)
    {
        // Only one player projectile exists; while it is still active a new cast is dropped
        // without spending points.
        if(projectile.activeInHierarchy) 
            return;
        
        // With too few points, the looping alpha tween started in Start is shown for 1.5 seconds
        // as a warning, then StopDisplayFlash hides it.
        if(magicPoints < magicCost) {
            displayFlash.SetActive(true);
            Invoke("StopDisplayFlash", 1.5f);

            return;
        }

        GameManager5.instance.audio.PlayOneShot(attackSFX);

        // Example: 5 points and a cost of 3 leave 2 on the display.
        magicPoints -= magicCost;
        pointsDisplay.text = magicPoints.ToString();

        projectile.SetActive(true);
        // The position is set before Reset because Reset aims from the current transform position.
        projectile.transform.position = transform.position;
        // Level 0 selects speed[0] in Projectile5.
        projectile.GetComponent<Projectile5>().Reset(target, 0);
    }

    public void AddPoint()
    {
        GameManager5.instance.audio.PlayOneShot(magicSFX);

        // Pre-increment makes the text show the new total: 4 becomes 5 and displays 5.
        pointsDisplay.text = (++magicPoints).ToString();
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if(other.tag == "EnemyProjectile") {
            GameManager5.instance.audio.PlayOneShot(hitSFX);
            Die();
        }
    }

    public void Die()
    {
        // Points are saved even on death, under the same key that Win writes.
        Prefs.Set(Prefs.Type.Level5Points, magicPoints);

        Analytics.gua.addItemName("Died in: " + Time.timeSinceLevelLoad + " at level 5");

        negativeFeedbackPopUp.SetActive(true);
        pauseButton.SetActive(false);
    }

    public void Win()
    {

        Analytics.gua.addItemName("Victory in: " + Time.timeSinceLevelLoad + " at level 5");

        Prefs.Set(Prefs.Type.Level5Points, magicPoints);
        Application.LoadLevel("LevelComplete");
        
    }

    void StopDisplayFlash()
    {
        displayFlash.SetActive(false);
    }


}
