using System.Runtime.CompilerServices;

namespace Aiming.IteratorTasks
{
    /// <summary>
    /// Represents the current status of a task.
    /// Provides stronger control over task lifecycle in coroutines (can finalize at will):
    ///     - creation
    /// - running
    /// - explicit completion
    /// - throwing an exception (e.g. cancellation and unhandled exceptions thrown within a task)
    /// </summary>
    public enum TaskStatus {
        /// <summary>
        /// Created is listed first, so it is the default value (0) of an uninitialised TaskStatus
        /// field. Reordering the members changes every stored or compared numeric value.
        /// </summary>
        Created, Running, RanToCompletion, Canceled, Faulted
    }
}
