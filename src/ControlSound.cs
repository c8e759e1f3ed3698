/*
 * Plays the game's music and button sounds through one AudioSource on a GameObject that survives
 * scene loads, reached through the static instance. The background methods replace the source's
 * clip and loop it, so only one track plays at a time. The button methods use PlayOneShot, which
 * layers the effect over the current track on the same source. SoundOff therefore mutes or
 * restores music and effects together through the shared volume.
 */
using UnityEngine;

public class ControlSound : MonoBehaviour {

	public static ControlSound instance = null;

	private AudioSource audioSource;

	public AudioClip bg_title;
	public AudioClip bg_cuahang;
	public AudioClip bg_suutap;
	public AudioClip bg_play;
	public AudioClip bg_result;

	public AudioClip btn_cancel;
	public AudioClip btn_click_item;
	public AudioClip btn_dangthuthap;
	public AudioClip btn_effectMoc;
	public AudioClip btn_ok;
	public AudioClip btn_other;
	public AudioClip btn_tienroi;
	public AudioClip btn_QuaKhoiLuong;

	public static bool soundOff;

	/// <summary>
	/// The first instance claims the static slot, and a later duplicate destroys its own
	/// GameObject. DontDestroyOnLoad is still called on every instance afterwards.
	/// </summary>
	void Awake(){
		if(instance == null){
			instance = this;
		}else if(instance != this){
			Destroy (gameObject);
		}
		DontDestroyOnLoad(gameObject);
		
		// Expects an AudioSource on the same GameObject; every play method and SoundOff use it
		// without a null check.
		audioSource = gameObject.GetComponent<AudioSource>();
	}

	public void PlaySoundBGTitle(){
		audioSource.clip = bg_title;
		audioSource.loop = true;
		audioSource.Play();
	}

	public void PlaySoundBGPlay(){
		audioSource.clip = bg_play;
		audioSource.loop = true;
		audioSource.Play();
	}

	public void PlaySoundBGCollection(){
		audioSource.clip = bg_suutap;
		audioSource.loop = true;
		audioSource.Play();
	}

	public void PlaySoundBGStore(){
		audioSource.clip = bg_cuahang;
		audioSource.loop = true;
		audioSource.Play();
	}

	public void PlaySoundBGResult(){
		audioSource.clip = bg_result;
		audioSource.loop = true;
		audioSource.Play();
	}
	
	public void PlaySoundButtonCancel(){
		audioSource.PlayOneShot(btn_cancel);
	}

	public void PlaySoundButtonClickItem(){
		audioSource.PlayOneShot(btn_click_item);
	}

	public void PlaySoundThuThap(){
		audioSource.PlayOneShot(btn_dangthuthap);
	}
	
	public void PlaySoundButtonClickEffect(){
		audioSource.PlayOneShot(btn_effectMoc);
	}

	public void PlaySoundButtonClickOK(){
		audioSource.PlayOneShot(btn_ok);
	}
	
	public void PlaySoundButtonClickOther(){
		audioSource.PlayOneShot(btn_other);
	}

	public void PlaySoundQuaKhoiLuong(){
		audioSource.PlayOneShot(btn_QuaKhoiLuong);
	}

	public void PlaySoundButtonClickTienRoi(){
		audioSource.PlayOneShot(btn_tienroi);
	}

	/// <summary>
	/// Switches between full volume 1 and silence 0; no previous level is kept.
	/// </summary>
	public void SoundOff(bool soudOff){
		if(soudOff){
			audioSource.volume = 0.0f;
		}else{
			audioSource.volume = 1.0f;
		}
	}
}
