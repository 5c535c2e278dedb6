using System;
using System.Threading;
using System.Threading.Tasks;

namespace MPModel.Tools.Wpf
{
    /// <summary>
    /// Creation and chaining of background tasks on the default task scheduler.
    /// </summary>
    public static class TaskFactoryHelper
    {
        /// <summary>Creates a task, not started, that runs the action.</summary>
        public static Task Create(Action action)
        {
            return new Task(action);
        }

        /// <summary>Starts a task created by <see cref="Create"/>.</summary>
        public static void Start(Task task)
        {
            task.Start(TaskScheduler.Default);
        }

        /// <summary>Runs the action once the task has ended, however it ended.</summary>
        public static void ContinueWith(Task task, Action action)
        {
            task.ContinueWith(t => action(), TaskScheduler.Default);
        }

        /// <summary>Creates and starts a task that runs the action.</summary>
        public static Task StartNew(Action action, CancellationToken cancellationToken)
        {
            return Task.Factory.StartNew(action, cancellationToken, TaskCreationOptions.None, TaskScheduler.Default);
        }
    }
}
