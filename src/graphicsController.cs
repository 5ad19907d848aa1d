/*
 * Toggles the stored "Quality" preference between 1 (high sprite) and 2 (low sprite), turning an
 * unset 0 into 2 on start. Update redraws the sprite every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class graphicsController : MonoBehaviour {
	public Sprite HighTexture;
	public Sprite LowTexture;
	public AudioClip btnClick;
	public Image image;
	void Start () {
		if(PlayerPrefs.GetInt ("Quality")==0)
		{
			PlayerPrefs.SetInt ("Quality",2);
		}
	}

	void Update()
	{
		if(PlayerPrefs.GetInt("Quality")==1)
		{
			image.sprite = HighTexture;
		}
		else
		{
			image.sprite = LowTexture;
		}
	}

	public void OnMouseDown()
	{
		if(PlayerPrefs.GetInt("soundfx")==1)
		{
			GetComponent<AudioSource>().PlayOneShot(btnClick);
		}

		// Any value other than 1 counts as low, so a click from 0 or 2 selects 1.
		if(PlayerPrefs.GetInt("Quality") == 1)
		{
			PlayerPrefs.SetInt("Quality",2);
			image.sprite = LowTexture;
		}
		else
		{
			PlayerPrefs.SetInt ("Quality",1);
			image.sprite = HighTexture;
		}
	}


}
