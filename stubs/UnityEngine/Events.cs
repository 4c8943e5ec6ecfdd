/*
 * Stands in for Unity's events: a list of listeners that Invoke calls in order.
 */
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events
{
    /// <summary>A listener with no arguments.</summary>
    public delegate void UnityAction();

    /** An event that scripts listen to, such as a button's click. */
    public class UnityEvent
    {
        private readonly List<UnityAction> _listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) => _listeners.Add(call);

        /// <summary>Calls every listener.</summary>
        public void Invoke()
        {
            foreach (var listener in _listeners.ToList())
            {
                listener();
            }
        }
    }
}
