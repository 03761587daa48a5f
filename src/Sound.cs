using System.Collections.Generic;
using UnityEngine;

public static class Sound
{
    /// <summary>
    /// Plays a sound id through the scene's SoundManage; silent while GameData.sound is off.
    /// </summary>
    public static void PlaySound(int id, float v = 1, float wait = 0, float delay = 0)
    {
        SoundManage manage = Object.FindObjectOfType<SoundManage>();
        if (GameData.getInstance().sound && manage != null) manage.PlaySound(id, v, wait, delay);
    }
}

/// <summary>
/// Keeps when each sound id last played, so that a sound asked with a wait plays only when that
/// long has passed since.
/// </summary>
public class SoundBase : MonoBehaviour
{
    [HideInInspector]
    public bool deleted;
    private readonly Dictionary<int, float> played = new Dictionary<int, float>();

    public void PlaySound(int SoundId, float v = 1, float wait = 0, float delay = 0)
    {
        if (wait <= 0 && delay <= 0) played[SoundId] = Time.time;
    }

    /// <summary>
    /// True, and recorded, when the sound has not played within wait seconds before it would
    /// start, delay seconds from now.
    /// </summary>
    public bool CheckSoundById(int SoundId, float v, float wait, float delay)
    {
        if (played.TryGetValue(SoundId, out float at) && Time.time + delay - at < wait) return false;
        played[SoundId] = Time.time + delay;
        return true;
    }

    public void StopSound(int SoundId)
    {
        played.Remove(SoundId);
    }

    public void Dispose()
    {
        deleted = true;
        played.Clear();
    }
}
