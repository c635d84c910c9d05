/*
 * Declares an event dispatcher contract for the billing code. Listeners are added and removed by
 * event name or by integer ID, either as a no-argument EventHandlerFunction or as a
 * DataEventHandlerFunction that receives a CEvent. dispatchEvent and dispatch each come in the
 * same four forms, keyed by name or ID, with or without a data object, and clearEvents completes
 * the contract.
 */
using System;

namespace Ralvoro.Google.Billing
{
    public interface BillingIDispatcher
    {
        void addEventListener(string eventName, EventHandlerFunction handler);
        void addEventListener(int eventID, EventHandlerFunction handler);
        void addEventListener(string eventName, DataEventHandlerFunction handler);
        void addEventListener(int eventID, DataEventHandlerFunction handler);

        void removeEventListener(string eventName, EventHandlerFunction handler);
        void removeEventListener(int eventID, EventHandlerFunction handler);
        void removeEventListener(string eventName, DataEventHandlerFunction handler);
        void removeEventListener(int eventID, DataEventHandlerFunction handler);

        void dispatchEvent(int eventID);
        void dispatchEvent(int eventID, System.Object data);
        void dispatchEvent(string eventName);
        void dispatchEvent(string eventName, System.Object data);

        void dispatch(int eventID);
        void dispatch(int eventID, System.Object data);
        void dispatch(string eventName);
        void dispatch(string eventName, System.Object data);

        void clearEvents();
    }
}
