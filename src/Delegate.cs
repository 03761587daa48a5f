/// <summary>
/// Handler that receives the dispatched event object.
/// </summary>
public delegate void DataEventHandlerFunction (Welrotec.Core.Events.Event e);

public delegate void EventHandlerFunction ();
