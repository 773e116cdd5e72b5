using System;

namespace SCFilterDesigner
{
    /// <summary>
    /// Provides a mechanism for syncronisation of events
    /// </summary>
    /// <param name="sender">The sender of the event.</param>
    /// <param name="args">The arguments for the event.</param>
    public delegate void GlobalEventHandler(object sender, object args);

    /*
     * Every class that want's to subscribe to global notifying events, must implement a corresponding message type.
     * This is done by expanding the MsgTypes enumeration. The constant MsgTypeCount must also be increased.
     * With Invoke, one can send a global event message. Therefore, it is necessary to pass in the message-type.
     * Every class that subscribe to GlobalNotifier, sets a flag indicating whether it wants to receive an event,
     * sent with the corresponding MsgTypes. This flag can be obtained by GetValidFilterList. The returned array has 
     * a field for every message type. Clear every flag you won't send, set the flag to true you would send.
     * This flag can be set in the constructor of the class.
     * (Before the handlers are called, Invoke sets "State" to the same value as the MsgType to provide 
     * other methods (not the receiving handler) with more information.)
     */

    /// <summary>
    /// Provides global syncronization for filter management and apllication.
    /// </summary>
    public class GlobalNotifier
    {
        /// <summary>
        /// Definition of global events for the notifier.
        /// </summary>
        public enum MsgTypes
        {
            // Definition of events that can be send through GlobalNotifier.
            /// <summary>
            /// Represents an analog filer event.
            /// </summary>
            AnalogFilterChanged, 
            /// <summary>
            /// Represents a switched capacitor filter event.
            /// </summary>
            SCFilterChanged,
            /// <summary>
            /// Represents a null message.
            /// </summary>
            None
        }

        /// <summary>
        /// Slots are indexed by (int)MsgTypes. None equals MsgTypeCount (2), so it has no slot. A
        /// type added before None needs MsgTypeCount raised to keep that true.
        /// </summary>
        static GlobalEventHandler[] eventList = new GlobalEventHandler[MsgTypeCount];

        /// <summary>
        /// Represents the number of global events.
        /// </summary>
        public const int MsgTypeCount = 2; // number of defined global events;

        static MsgTypes state = MsgTypes.None;

        /// <summary>
        /// Gets the state of the notifier.
        /// </summary>
        public static MsgTypes State
        {
            // None except while Invoke is running the handlers for a message.
            get { return state; }
        }

        /// <summary>
        /// Sends the global event.
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="args">The aditional arguments of the mesage.</param>
        /// <param name="msgType">The type the mesage.</param>
        public static void Invoke(object sender, object args, MsgTypes msgType)
        {
            if (sender == null)
                throw new ArgumentNullException("sender");

            // None would index one past the end of eventList, so it is rejected before any lookup.
            if (msgType == MsgTypes.None)
                throw new ArgumentException("This message type is not allowed.", "msgType");
        
            // save state
            state = msgType;

            // Null when no one signed in for this type. A multicast delegate calls every
            // subscriber in order.
            GlobalEventHandler eventHandler = eventList[(int)msgType];

            if (eventHandler != null)
            {
                eventHandler(sender, args);
            }

            state = MsgTypes.None;
        }

        /// <summary>
        /// Subscribes a handler to every message type whose flag is set.
        /// </summary>
        /// <param name="handler">The handler that receives the events.</param>
        /// <param name="validFilters">A flag for every message type (see GetValidFilterList).</param>
        public static void SignIn(GlobalEventHandler handler, bool[] validFilters)
        {
            // validFilters needs at least MsgTypeCount entries. Signing the same handler in twice
            // subscribes it twice, so it runs twice per Invoke.
            for (int i = 0; i < MsgTypeCount; i++)
                if (validFilters[i])
                    eventList[i] += handler;
        }

        /// <summary>
        /// Gets the list of events.
        /// </summary>
        /// <param name="initValue">The initial state of the list.</param>
        /// <returns>The eventlist.</returns>
        public static bool[] GetValidFilterList(bool initValue)
        {
            // A new array on every call, one flag per message type, all equal to initValue. The
            // caller then sets the flags it wants.
            bool[] list = new bool[MsgTypeCount];
            for (int i = 0; i < MsgTypeCount; i++)
                list[i] = initValue;

            return list;
        }
    }
}
