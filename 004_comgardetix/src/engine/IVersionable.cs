namespace com.gardetix.engine
{
    /// <summary>
    /// An object whose changes are recorded by a history manager (undo, redo) and that can be
    /// locked while it is changed.
    /// </summary>
    public interface IVersionable : IEngineObject
    {
        HistoryManager GetHistoryManager();

        void Lock();

        void Unlock();
    }

    /// <summary>
    /// An object that does its work (a recognition) when run.
    /// </summary>
    public interface IRunnable : IEngineObject
    {
        void Run();

        void Run(Progress progress);
    }
}
