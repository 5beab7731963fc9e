/// <summary>
/// A unit of work queued on a TaskExecutor and run later by dequeTask.
/// </summary>
public delegate void Task();
