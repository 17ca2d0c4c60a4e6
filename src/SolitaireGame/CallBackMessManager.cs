/*
 * Keeps one multicast CallBack per message in a lazily made single instance: AddListener chains a
 * callback onto that message's delegate and BroasdEvet calls the whole chain.
 */
using System.Collections.Generic;

namespace SolitaireGame
{
    /// <summary>
    /// Event bus: listeners registered for a message run each time it is broadcast.
    /// </summary>
    public class CallBackMessManager
    {
        private static CallBackMessManager _instance;
        private Dictionary<MessListenEven, CallBack> _listeners = new Dictionary<MessListenEven, CallBack>();

        public static CallBackMessManager Instance
        {
            get
            {
                if (_instance == null)
                    _instance = new CallBackMessManager();
                return _instance;
            }
        }

        public void AddListener(MessListenEven even, CallBack callBack)
        {
            CallBack old;
            _listeners.TryGetValue(even, out old);
            // When the key is absent, old is null and null + callBack is just callBack; adding the
            // same delegate twice makes it run twice per broadcast.
            _listeners[even] = old + callBack;
        }

        public void BroasdEvet(MessListenEven even)
        {
            CallBack callBack;
            // A message with no listener is ignored.
            if (_listeners.TryGetValue(even, out callBack) && callBack != null)
                callBack();
        }
    }
}
