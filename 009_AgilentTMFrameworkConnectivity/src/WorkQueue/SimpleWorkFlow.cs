using System;
using System.Collections;
using System.Collections.Generic; // for Queue<T>

namespace Agilent.TMFramework.Connectivity.WorkQueue
{
	/// <summary>
	/// Every access to _queue takes _queueLock, so threads may enqueue and dequeue concurrently;
	/// items come out first in, first out.
	/// </summary>
	public sealed class SimpleWorkFlow
	{
		public SimpleWorkFlow()
		{
		}

		/// <summary>
		/// This method allows you to put an item on the work queue.
		/// </summary>
		/// <param name="item">This is the next item for the work queue.</param>
        public void QueueWorkItem( WorkItem item )
        {
            lock ( _queueLock )
            {
                _queue.Enqueue( item );
            }
        }

		/// <summary>
		/// This method allows you to get the next item off of the queue.
		/// </summary>
		/// <returns>The next work item which might actually be a null object if the queue is empty.</returns>
        public WorkItem GetNextWorkItem()
        {
            // Null means the queue was empty, but Queue<T> also accepts null items, so a queued
            // null cannot be told apart from an empty queue.
            WorkItem result = null;
            lock ( _queueLock )
            {
                if ( _queue.Count > 0 ) // Don't throw exception when Dequeue called on empty queue
                        result = _queue.Dequeue();
            }           
            return result;
        }

		/// <summary>
		/// This property allows you to check whether there is any work to be done.
		/// </summary>
        public Boolean WorkAvailable
        {
            get
            {
                Boolean result;
                lock ( _queueLock )
                {
                    // The answer can be stale once the lock is released; another thread may take
                    // the item first, so GetNextWorkItem can still return null after this was
                    // true.
                    result = _queue.Count != 0;
                }
                return result;
            }
        }

		/// <summary>
		/// This method allows you to clear out all outstanding work from the queue.
		/// </summary>
		public void ClearQueue()
		{
            lock ( _queueLock )
            {
                _queue.Clear();
            }
		}

		/// <summary>
		/// This method allows you to peek at the next item to be dequeued.
		/// </summary>
		/// <returns>The next work item to be given out with GetNextWorkItem()</returns>
        public WorkItem Peek()
        {
            // Null on empty, with the same ambiguity as GetNextWorkItem if a null item was queued.
            WorkItem result = null;
            lock ( _queueLock )
            {
                if ( _queue.Count != 0 ) // Don't throw exception when Peek called on empty queue
                    result = _queue.Peek();
            }
            return result;
        }

        private Queue<WorkItem> _queue = new Queue< WorkItem >();
        private object _queueLock = new object();
    }
}
