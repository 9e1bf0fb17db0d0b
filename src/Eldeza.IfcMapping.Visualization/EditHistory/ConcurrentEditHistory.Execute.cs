namespace Eldeza.IfcMapping.Visualization.EditHistory
{
    public sealed partial class ConcurrentEditHistory
    {
        /// <summary>
        /// Does the edit and keeps it to undo; the edits undone before it can no longer be redone.
        /// With a maximal size, the oldest edits are dropped beyond it.
        /// </summary>
        public void Execute(IEditOperation operation)
        {
            Guard.ThrowIf.Argument.IsNull(operation, nameof(operation));

            lock (_syncRoot)
            {
                operation.Do();

                _redoStack.Clear();
                _undoStack.AddToBack(operation);

                while (_maxUndoStackSize.HasValue && _undoStack.Count > _maxUndoStackSize.Value)
                {
                    _undoStack.RemoveFromFront();
                }
            }
        }
    }
}
