using com.gardetix.impl.engine;

namespace com.gardetix.engine
{
    /// <summary>
    /// Undo and redo of the changes made to a versionable object, grouped in transactions
    /// (type 112, from IVersionable.GetHistoryManager).
    /// </summary>
    public sealed class HistoryManager : EngineObject
    {
        public bool CanUndo() { return iHistoryManagerInvoker.CanUndo(this); }

        public void Undo() { iHistoryManagerInvoker.Undo(this); }

        public bool CanRedo() { return iHistoryManagerInvoker.CanRedo(this); }

        public void Redo() { iHistoryManagerInvoker.Redo(this); }

        public void StartTransaction() { iHistoryManagerInvoker.StartTransaction(this); }

        public void Commit() { iHistoryManagerInvoker.Commit(this); }

        public void Rollback() { iHistoryManagerInvoker.Rollback(this); }

        /// <summary>
        /// Commits the transaction without an undo step of its own.
        /// </summary>
        public void CommitAsGhost() { iHistoryManagerInvoker.CommitAsGhost(this); }

        /// <summary>
        /// Clears the undo stack: the changes so far can no longer be undone.
        /// </summary>
        public void PreventUndo() { iHistoryManagerInvoker.PreventUndo(this); }

        public int UndoStackDepth
        {
            get { return iHistoryManagerInvoker.GetUndoStackDepth(this); }
        }

        public int MaximumUndoStackDepth
        {
            get { return iHistoryManagerInvoker.GetMaximumUndoStackDepth(this); }
            set { iHistoryManagerInvoker.SetMaximumUndoStackDepth(this, value); }
        }

        public float AutoPurgeFactor
        {
            get { return iHistoryManagerInvoker.GetAutoPurgeFactor(this); }
            set { iHistoryManagerInvoker.SetAutoPurgeFactor(this, value); }
        }

        public new HistoryManager Acquire()
        {
            return (HistoryManager)base.Acquire();
        }

        internal unsafe HistoryManager(Engine engine, void* reference) : base(engine, reference)
        {
        }

        private static readonly IHistoryManagerInvoker iHistoryManagerInvoker = new IHistoryManagerInvoker();
    }
}
