/*
 * Plays one of five audio clips by numeric id as a one-shot on the object's audio source. When a
 * positive wait or delay is given, the base class decides whether each clip plays. Every PlaySound
 * call also goes on to the base PlaySound.
 */
using UnityEngine;

public class SoundManage : SoundBase {
	public AudioClip ButtonClip, CancelClip, ClickClip, ClearClip, GameoverClip;
	
	
	/// <summary>
	/// Ids outside 1 to 5 play no clip here but still reach base.PlaySound.
	/// </summary>
	public void PlaySound (int SoundId, float v = 1, float wait = 0, float delay = 0)
	{
		switch (SoundId) {
		case 1:
			Play (ButtonClip, v, wait, SoundId, delay);
			break;
		case 2:
			Play (CancelClip, v, wait, SoundId, delay);
			break;
		case 3:
			Play (ClickClip, v, wait, SoundId, delay);
			break;
		case 4:
			Play (ClearClip, v, wait, SoundId, delay);
			break;
		case 5:
			Play (GameoverClip, v, wait, SoundId, delay);
			break;
		}
		base.PlaySound (SoundId, v, wait, delay);
	}
	
	private void Play (AudioClip SoundClip, float v, float wait, int SoundId, float delay)
	{
		// With a positive wait or delay, CheckSoundById must approve the play. Otherwise the clip
		// plays at once.
		if (wait > 0 || delay > 0) {
			if (CheckSoundById (SoundId, v, wait, delay)) {
				audio.PlayOneShot (SoundClip, v);
			}
		} else {
			audio.PlayOneShot (SoundClip, v);
		}
	}
	
	public void StopSound(int SoundId)
	{
		base.StopSound(SoundId);
	}
	
	public void Dispose ()
	{
		base.Dispose ();
		Destroy(gameObject);
	}
	
	void OnDestroy() {
		// Calls Dispose only when the deleted flag is still false.
		if(!deleted)
		{
			Dispose();
		}
	}

}
