/*
 * Recycles a platform from below the view to the top edge, at a random x within reach of the
 * highest platform, sometimes adding a Magic above it. Rotator platforms toggle their collider
 * every 1.8 to 2.5 seconds, shaking half a second before it drops and spinning for 0.7 s while
 * off. Fold shows the folded sprite for 0.2 s.
 */
using UnityEngine;

public class Platform1 : MonoBehaviour {

	public Sprite idleSprite, foldSprite;
	private SpriteRenderer sr;

	private float nextTimeUnfold;
	private float foldTime = .2f;

	private float normalModeMagicChance = .1f, recordModeMagicChance = .3f;

	private float maxDistance = 12;

	private bool isRotator, hasShaked;
	private float nextTime;

    public AudioClip sfx;

    private float getNextTime {
        get {
            return Time.time + Random.Range(1.8f, 2.5f);
        }
    }

    private bool getNextIsRotator {
        get {
            return Random.value < .2f;
        }
    }

	void Start () {
		iTween.Init(gameObject);
		sr = GetComponent<SpriteRenderer>();
        nextTime = getNextTime;
	}

	void Update () {
		UpdateFold();
		CheckReset();

		if(isRotator){
			UpdateDisable();
		}
	}

	void UpdateFold() {
		// A value of zero means no fold is pending.
		if (nextTimeUnfold != 0 && Time.time > nextTimeUnfold) {
			sr.sprite = idleSprite;
			nextTimeUnfold = 0;
		}
	}

	void CheckReset() {
		if(transform.position.y + .5f < Camera.main.transform.position.y - Manager.CameraSize.y){
			Reset();
		}
	}

	void UpdateDisable() {
		// Shakes once, half a second before an enabled collider is switched off.
		if(collider2D.enabled && !hasShaked && Time.time > nextTime - .5f){
			hasShaked = true;
			iTween.ShakeRotation(gameObject, new Vector3(0, 0, 8), .5f);
		}
		if(Time.time > nextTime){
			hasShaked = false;
			collider2D.enabled = !collider2D.enabled;
            nextTime = getNextTime;
			
			if(!collider2D.enabled){
                audio.PlayOneShot(sfx);
				iTween.Stop(gameObject);
				transform.rotation = Quaternion.identity;
                iTween.RotateBy(gameObject, iTween.Hash("z", 2, "time", .7f, "easetype", iTween.EaseType.linear));
                // The off phase lasts only the 0.7 s spin, overriding the random time set above.
                nextTime = Time.time + .7f;
			}
		}
	}

	private void Reset() {
		float posX = 0;

		float higherPosX = GetHigherPosX();

		// Redraws x in -7.5..7.5 until it lies within maxDistance (12) of the highest platform;
		// with the highest at 7.5, only x above -4.5 is kept.
		do{
			posX = Random.Range(-7.5f, 7.5f);
		}while(Mathf.Abs(higherPosX - posX) > maxDistance);

		transform.position = new Vector3(posX, Camera.main.transform.position.y + Manager.CameraSize.y, transform.position.z);
		isRotator = getNextIsRotator;
		collider2D.enabled = true;
		GetComponent<SpriteRenderer>().color = Color.white;
		iTween.Stop(gameObject);
		transform.rotation = new Quaternion(0, 0, 0, 0);
		hasShaked = false;

		// Replay raises the Magic chance from 10% to 30%.
		if(Random.value < (Prefs.IsReplay ? recordModeMagicChance : normalModeMagicChance)){
			Magic1.CreateMagic(transform.position + new Vector3(0, 1, 0));
		}
	}

	public void Fold() {
		nextTimeUnfold = Time.time + foldTime;
		sr.sprite = foldSprite;
	}

	float GetHigherPosX() {
		Vector3 higherPos = Vector3.zero;
		// Scans the children of Platforms for the greatest y, starting from zero, so if none is
		// above 0 the result is x 0.
		foreach(Transform trans in GameObject.Find("Platforms").transform){
			Vector3 pos = trans.position;
			if(pos.y > higherPos.y)
				higherPos = trans.position;
		}

		return higherPos.x;
	}
}
