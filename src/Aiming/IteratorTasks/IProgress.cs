using System;

namespace Aiming.IteratorTasks
{
    /// <summary>
    /// Interface for asynchronous task progress reporters.
    /// </summary>
    public interface IProgress<T>
    {
        /// <summary>
        /// Reports a progress update.
        /// </summary>
        /// <param name="value">The value of the updated progress.</param>
        void Report(T value);
    }
}
