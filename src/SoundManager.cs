/*
 * Plays each sound effect through the AudioSource on this object, using one persistent instance.
 * Awake keeps the first instance across scene loads and destroys any later one, and takes the
 * AudioSource that must already be on the object. Each public method plays the matching clip with
 * PlayOneShot, so effects overlap instead of cutting each other off.
 */
using UnityEngine;

/// <summary>
/// Plays each sound effect once on this object's AudioSource. Survives scene loads like
/// CardDatabase, so every scene finds it by name.
/// </summary>
public class SoundManager : MonoBehaviour {

	public static SoundManager instanceSM;
	/// <summary>
	/// Only the surviving instance sets this field; a destroyed duplicate never does.
	/// </summary>
	private AudioSource audioSource;

	public AudioClip attack;
	public AudioClip attack2;
	public AudioClip betMinus;
	public AudioClip betPlus;
	public AudioClip blackJack;
	public AudioClip bust;
	public AudioClip cancel;
	public AudioClip clear;
	public AudioClip dead;
	public AudioClip draw;
	public AudioClip drow;
	public AudioClip equip;
	public AudioClip lose;
	public AudioClip rotation;
	public AudioClip select;
	public AudioClip set;
	public AudioClip win;

	void Awake () {
		if (instanceSM == null) {
			instanceSM = this;
			audioSource = GetComponent<AudioSource>();
			DontDestroyOnLoad(gameObject);
		}else{
			// A copy that arrives with a later scene removes itself, leaving the first instance in
			// charge.
			Destroy(gameObject);
		}
	}

	public void Attack(){ audioSource.PlayOneShot(attack); }
	public void Attack2(){ audioSource.PlayOneShot(attack2); }
	public void BetMinus(){ audioSource.PlayOneShot(betMinus); }
	public void BetPlus(){ audioSource.PlayOneShot(betPlus); }
	public void BlackJack(){ audioSource.PlayOneShot(blackJack); }
	public void Bust(){ audioSource.PlayOneShot(bust); }
	public void Cancel(){ audioSource.PlayOneShot(cancel); }
	public void Clear(){ audioSource.PlayOneShot(clear); }
	public void Dead(){ audioSource.PlayOneShot(dead); }
	public void Draw(){ audioSource.PlayOneShot(draw); }
	public void Drow(){ audioSource.PlayOneShot(drow); }
	public void Equip(){ audioSource.PlayOneShot(equip); }
	public void Lose(){ audioSource.PlayOneShot(lose); }
	public void Rotation(){ audioSource.PlayOneShot(rotation); }
	public void Select(){ audioSource.PlayOneShot(select); }
	public void Set(){ audioSource.PlayOneShot(set); }
	public void Win(){ audioSource.PlayOneShot(win); }
}
