using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;

namespace DevelopmentLibraryServices
{
   /// <exclude />
   public abstract class EventQueue
   {
      /// <summary>
      /// One of these exists per subscriber. The semaphore is a 1-slot lock around queue operations
      /// that are already synchronized.
      /// </summary>
      private class QueueData
      {
         public Queue queueInstance;
         public bool isEnabled;
         public Semaphore qSem;
         public QueueData()
         {
            Queue nonsynqueue = new Queue();
            queueInstance = Queue.Synchronized(nonsynqueue);
            // Initial and maximum count are both 1, so a Release without a matching WaitOne throws
            // SemaphoreFullException.
            qSem = new Semaphore(1, 1);
            isEnabled = false;
         }
      }
      /// <summary>
      /// The Hashtable is locked through its SyncRoot only while subscribers are added or removed
      /// and while Enqueue or ClearQueueForAllSubscribers enumerates it.
      /// </summary>
      Hashtable m_Queues = new Hashtable();
      protected EventQueue()
      { }

      public void Initialize()
      {
         if (m_Queues == null)
            m_Queues = new Hashtable();
         else
            m_Queues.Clear();
      }

      public void Cleanup()
      {
         if (m_Queues != null)
            m_Queues.Clear();
         // After Cleanup, SubscriberCount returns 0 but every other member throws until Initialize
         // runs.
         m_Queues = null;
      }

      /// <summary>
      /// Subscriber names must be unique keys. A duplicate throws, and a null name makes
      /// Hashtable.Add throw.
      /// </summary>
      public virtual void Enable(string Subscriber)
      {
         if (m_Queues.ContainsKey(Subscriber))
         {
            throw new Exception("It is not valid to enable the queue for the same subscriber more than once. The subscriber name is: " + Subscriber + ". Subscribers (with unique names) must Enable the queue before using it and Disable the queue after using it.");
         }
         QueueData qdata = new QueueData();
         qdata.isEnabled = true;
         lock (m_Queues.SyncRoot)
         {
            m_Queues.Add(Subscriber, qdata);
         }
      }
      public virtual void Disable(string Subscriber)
      {
         // Removing a name that is not registered is a no-op.
         lock (m_Queues.SyncRoot)
         {
            m_Queues.Remove(Subscriber);
         }
      }

      internal bool SubscriberExists(string Subscriber)
      {
         bool result = false;
         if (m_Queues.ContainsKey(Subscriber))
         {
            result = true;
         }
         return result;
      }

      internal int SubscriberCount()
      {
         if (m_Queues != null)
         {
            return m_Queues.Keys.Count;
         }
         return 0;
      }
      public virtual void StartLogging(string Subscriber)
      {
         // Unknown subscribers are ignored, and the queue keeps the events it already holds.
         if (m_Queues.ContainsKey(Subscriber))
         {
            ((QueueData)m_Queues[(Subscriber)]).isEnabled = true;
         }
      }
      public virtual void StopLogging(string Subscriber)
      {
         if (m_Queues.ContainsKey(Subscriber))
         {
            ((QueueData)m_Queues[(Subscriber)]).isEnabled = false;
         }
      }

      //Current usage is such that all queues are simultaneously enabled or disabled
      //Hence returning a single bool to determine if everything is enabled or not 
      public virtual bool Enabled
      {
         get
         {
            // True when any subscriber is registered, even if every one of them has stopped
            // logging.
            return (m_Queues.Count > 0);
         }
      }
      //Returns the number of objects currently in the queue
      public virtual int Count(string Subscriber)
      {
         ((QueueData)m_Queues[Subscriber]).qSem.WaitOne();
         // An unregistered subscriber throws NullReferenceException before the semaphore is taken.
         int count = ((QueueData)m_Queues[Subscriber]).queueInstance.Count;
         ((QueueData)m_Queues[Subscriber]).qSem.Release();
         return count;
      }

      //Clears the queue of all objects
      public virtual void ClearQueueForAllSubscribers()
      {
         // The semaphore is not released if Clear throws, which would leave later callers on that
         // key blocked.
         lock (m_Queues.SyncRoot)
         {
            foreach (string key in m_Queues.Keys)
            {
               ((QueueData)m_Queues[key]).qSem.WaitOne();
               ((QueueData)m_Queues[key]).queueInstance.Clear();
               ((QueueData)m_Queues[key]).qSem.Release();
            }
         }
      }

      public virtual void Clear(string Subscriber)
      {
         ((QueueData)m_Queues[Subscriber]).qSem.WaitOne();
         ((QueueData)m_Queues[Subscriber]).queueInstance.Clear();
         ((QueueData)m_Queues[Subscriber]).qSem.Release();
      }

      public object Dequeue(string Subscriber)
      {
         ((QueueData)m_Queues[Subscriber]).qSem.WaitOne();
         // The finally releases the semaphore even when Dequeue throws on an empty queue, so the
         // next caller is not blocked.
         try
         {
            object queueData = ((QueueData)m_Queues[Subscriber]).queueInstance.Dequeue();
            return queueData;
         }
         finally
         {
            ((QueueData)m_Queues[Subscriber]).qSem.Release();
         }
      }
      //Returns the next object in the queue, without dequeuing it.
      public virtual object Peek(string Subscriber)
      {
         ((QueueData)m_Queues[Subscriber]).qSem.WaitOne();
         try
         {
            object queueData = ((QueueData)m_Queues[Subscriber]).queueInstance.Peek();
            return queueData;
         }
         finally
         {
            ((QueueData)m_Queues[Subscriber]).qSem.Release();
         }
      }

      /// <summary>
      /// Adds the data to the queue of every subscriber that is currently logging.
      /// </summary>
      /// <param name="data">The object to add to the queues.</param>
      public void Enqueue(object data)
      {
         // Skips stopped subscribers, so events that arrive between StopLogging and Disable are
         // not queued.
         lock (m_Queues.SyncRoot)
         {
            foreach (string key in m_Queues.Keys)
            {
               if (((QueueData)m_Queues[key]).isEnabled)
               {
                  ((QueueData)m_Queues[key]).qSem.WaitOne();
                  ((QueueData)m_Queues[key]).queueInstance.Enqueue(data);
                  ((QueueData)m_Queues[key]).qSem.Release();
               }
            }
         }
      }

      /// <summary>
      /// Adds the data to the queue of the given subscriber if that subscriber is currently logging.
      /// </summary>
      /// <param name="data">The object to add to the queue.</param>
      public void Enqueue(object data, string RRCSubscriber)
      {
         // Throws NullReferenceException for an unregistered subscriber instead of ignoring it.
         if (((QueueData)m_Queues[RRCSubscriber]).isEnabled)
         {
            ((QueueData)m_Queues[RRCSubscriber]).qSem.WaitOne();
            ((QueueData)m_Queues[RRCSubscriber]).queueInstance.Enqueue(data);
            ((QueueData)m_Queues[RRCSubscriber]).qSem.Release();
         }
      }
      /// <summary>
      /// Takes a snapshot without the semaphore; this relies only on the synchronized queue
      /// wrapper.
      /// </summary>
      public void CopyToArray(string Subscriber, out object[] dataArray)
      {
         dataArray = ((QueueData)m_Queues[Subscriber]).queueInstance.ToArray();
      }
   }
}
