/*
 * Wraps two delegates as an edit operation: Do runs the first and Undo runs the second. Both are
 * null-checked at construction, so neither call meets a null delegate.
 */
using System;

namespace Eldeza.IfcMapping.Visualization.EditHistory
{
    public sealed class DelegateEditOperation : IEditOperation
    {
        private readonly Action _doAction;
        private readonly Action _undoAction;

        public DelegateEditOperation(Action doAction, Action undoAction)
        {
            Guard.ThrowIf.Argument.IsNull(undoAction, nameof(undoAction));
            Guard.ThrowIf.Argument.IsNull(doAction, nameof(doAction));

            _doAction = doAction;
            _undoAction = undoAction;
        }
        
        public void Do()
        {
            _doAction();
        }

        public void Undo()
        {
            _undoAction();
        }
    }
}
