/// <summary>
/// Callback signatures for data events, plain events and float easing.
/// </summary>
public delegate void DataEventHandlerFunction (Welrotec.Core.Events.Event e);

public delegate void EventHandlerFunction ();

public delegate float EasingFunction (float start, float end, float Value);
