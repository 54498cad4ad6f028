/*
 * Process-wide event hub, reached through a singleton and able to be used across application
 * domains. Handlers are grouped by the EventArgs type they accept. FireEvent<T> calls, in
 * registration order, every handler stored under typeof(T).
 */
using System;
using System.Collections.Generic;

namespace DLTestCaseSteps.Util
{
    public sealed class EventService : MarshalByRefObject
    {
        private EventService()
        {
        }

        public static EventService Service
        {
            get { return SingletonProvider<EventService>.Instance; }
        }

        /// <summary>
        /// Removal leaves the keys in place, so entries are cleared rather than deleted.
        /// </summary>
        private Dictionary<Type, List<Delegate>> handlerList = new Dictionary<Type, List<Delegate>>();

        /// <summary>
        /// Adding the same delegate twice for one type is ignored.
        /// </summary>
        public void AddHandler(Type typeOfArgs, Delegate e)
        {
            if (handlerList.ContainsKey(typeOfArgs))
            {
                if (!handlerList[typeOfArgs].Contains(e))
                {
                    handlerList[typeOfArgs].Add(e);
                }
            }
            else
            {
                List<Delegate> delegateIntList = new List<Delegate>();
                delegateIntList.Add(e);
                handlerList.Add(typeOfArgs, delegateIntList);
            }
        }

        public void RemoveHandler(Type typeOfArgs, Delegate e)
        {
            if (handlerList.ContainsKey(typeOfArgs))
            {
                if (handlerList[typeOfArgs].Contains(e))
                {
                    handlerList[typeOfArgs].Remove(e);
                }
            }
        }

        public void RemoveAllHandler()
        {
            foreach (List<Delegate> l in handlerList.Values)
            {
                l.Clear();
            }
        }

        public void RemoveHandlerByType(Type typeOfArgs)
        {
            if (handlerList.ContainsKey(typeOfArgs))
            {
                handlerList[typeOfArgs].Clear();
            }
        }

        /// <summary>
        /// Each stored delegate is cast to EventHandler&lt;T&gt;, so registering another delegate
        /// type under typeof(T) makes firing throw InvalidCastException. A handler that adds or
        /// removes handlers for the same type during the loop makes the enumeration throw.
        /// </summary>
        public void FireEvent<T>(object obj, T e) where T : EventArgs
        {
            if (handlerList.ContainsKey(typeof(T)))
            {
                foreach (Delegate handler in handlerList[typeof(T)])
                {
                    ((EventHandler<T>)handler)(obj, e);
                }
            }
        }
    }
}
