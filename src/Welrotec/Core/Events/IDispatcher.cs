/*
 * Event dispatcher contract. Listeners are registered by string name or integer id, and each
 * handler either takes no arguments or receives an Event. Removal uses the same key and handler
 * that were used to register it.
 */
namespace Welrotec.Core.Events
{
	public interface IDispatcher{
		void addEventListener (string eventName, EventHandlerFunction handler);
		void addEventListener (int eventID, EventHandlerFunction handler);
		void addEventListener (string eventName, DataEventHandlerFunction handler);
		void addEventListener (int eventID, DataEventHandlerFunction handler);
		void removeEventListener(string eventName, EventHandlerFunction handler);
		void removeEventListener (int eventID, EventHandlerFunction handler);
		void removeEventListener (string eventName, DataEventHandlerFunction handler);
		void removeEventListener (int eventID, DataEventHandlerFunction handler);
		/// <summary>
		/// Dispatching takes an id or a name, with or without a data object.
		/// </summary>
		void dispatchEvent(int eventID);
		void dispatchEvent(int eventID,object data);
		void dispatchEvent(string eventName);
		void dispatchEvent(string eventName,object data);
		/// <summary>
		/// The dispatch overloads mirror the four dispatchEvent forms, and the contract does not
		/// say how the two differ.
		/// </summary>
		void dispatch(int eventID);
		void dispatch(int eventID,object data);
		void dispatch(string eventName);
		void dispatch(string eventName,object data);
		void clearEvents();//清除事件
	}
}
