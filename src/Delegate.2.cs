/// <summary>
/// Maps a progress Value between start and end to an eased result.
/// </summary>
public delegate float EasingFunction (float start, float end, float Value);
