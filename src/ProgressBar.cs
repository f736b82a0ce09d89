/*
 * Animates a fill bar toward a target ratio and takes stars away as the ratio drops.
 */
using UnityEngine;
using UnityEngine.UI;

public class ProgressBar : MonoBehaviour {


	private Image img;
	private float targetValue = 1;
	public Image star1;
	public Image star2;
	public Image star3;
	public Sprite starSprite; 
	public Sprite lostStarSprite; 
	private int currentStars = 3;
	public GameObject particle3;
	public GameObject particle2;
	public AudioClip destroySound;



	
	
	void Start () {
		
		img = GetComponent<Image> ();

	}
	
	void Update () {

		// Closes a share of the remaining gap each frame, easing toward the target instead of
		// jumping.
		img.fillAmount = Mathf.Lerp (img.fillAmount, targetValue, Time.deltaTime * 4);


	}

	public void setTarget(float value){

		targetValue = value;

		// currentStars gates each loss so it happens once; setTarget(0.3) from three stars drops
		// both stars in one call, and raising the value later never restores them.
		if (targetValue < 0.75f && currentStars == 3) {
			currentStars = 2;
			star3.sprite = lostStarSprite;
			transform.parent.GetComponent<Animator>().SetTrigger("loseStar1");
			particle3.SetActive(true);
			if(PlayerPrefs.GetInt("SFXEnabled") == 1){
				GetComponent<AudioSource>().PlayOneShot(destroySound);
			}
						
			
		}

		if (targetValue < 0.40f && currentStars == 2) {
			currentStars = 1;
			star2.sprite = lostStarSprite;
			transform.parent.GetComponent<Animator>().SetTrigger("loseStar2");
			particle2.SetActive(true);
			if(PlayerPrefs.GetInt("SFXEnabled") == 1){
				GetComponent<AudioSource>().PlayOneShot(destroySound);
			}
		
		}

	}





	
	
	
}
