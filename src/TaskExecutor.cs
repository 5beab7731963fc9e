using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Collections.Concurrent;
using System.Linq;
using ExitGames.Client.Photon;
using System.Security.Cryptography;
/// <summary>
/// Lock-guarded FIFO queue of tasks; schedule from any thread, run one per dequeTask call on the
/// calling thread.
/// </summary>
public class TaskExecutor
{
    /// <summary>A unit of work queued by ScheduleTask and run by dequeTask (nested, so it does not hide System.Threading.Tasks.Task).</summary>
    public delegate void Task();
    private Queue<Task> TaskQueue = new Queue<Task>();
    
    private object _queueLock = new object();
    public int count = 0;
  
    public void dequeTask()
    {
      
        lock (_queueLock)
        {
            if (TaskQueue.Count > 0) // Checks if any tasks are on queue
            {
                // The task runs while the lock is held, so a task that schedules another task
                // re-enters the lock on the same thread.
                TaskQueue.Dequeue().Invoke(); // Execute the taske from queue
                count--;
            }
        }
    }
    public void ScheduleTask(Task newTask)
    {
        lock (_queueLock)
        {
            // Holds at most 100 pending tasks; further tasks are dropped without notice.
            if (TaskQueue.Count < 100)
            {
                TaskQueue.Enqueue(newTask); // Put the task in the queue.
                count++;
            }
        }
    }
}
