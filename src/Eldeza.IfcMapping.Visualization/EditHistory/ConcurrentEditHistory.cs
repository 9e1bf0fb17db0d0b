/*
 * Keeps an undo/redo history of edit operations behind one lock. Undo takes the newest operation
 * off the back of the undo deque, reverts it and pushes it onto the redo stack. Redo pops that
 * operation, reapplies it and appends it back to the deque. If either step throws, both histories
 * are wiped before the exception propagates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Eldeza.AsyncEx;
using Eldeza.Functional;

namespace Eldeza.IfcMapping.Visualization.EditHistory
{
    public sealed partial class ConcurrentEditHistory : IConcurrentEditHistory
    {
        /// <summary>
        /// The most edits kept to undo (read by Execute); none means no bound.
        /// </summary>
        private readonly Optional<int> _maxUndoStackSize;
        /// <summary>
        /// Guards both collections. Monitor locks are reentrant, so Undo can read CanUndo while
        /// already holding this lock.
        /// </summary>
        private readonly object _syncRoot = new object();
        /// <summary>
        /// The back end holds the most recent operation. Undo removes from it and Redo adds to it.
        /// </summary>
        private readonly Deque<IEditOperation> _undoStack = new Deque<IEditOperation>();
        /// <summary>
        /// Holds operations that were undone and not yet redone, with the newest on top.
        /// </summary>
        private readonly Stack<IEditOperation> _redoStack = new Stack<IEditOperation>();

        public ConcurrentEditHistory()
        {
            _maxUndoStackSize = Optional<int>.None;
        }

        public ConcurrentEditHistory(Optional<int> maxUndoStackSize)
        {
            _maxUndoStackSize = maxUndoStackSize;
        }

        public bool CanUndo
        {
            get
            {
                lock (_syncRoot)
                {
                    return _undoStack.Any();
                }
            }
        }

        public bool CanRedo
        {
            get
            {
                lock (_syncRoot)
                {
                    return _redoStack.Any();
                }
            }
        }

        public void Undo()
        {
            lock (_syncRoot)
            {
                if (!CanUndo)
                {
                    return;
                }

                var operation = _undoStack.RemoveFromBack();

                try
                {
                    operation.Undo();
                }
                catch (Exception)
                {
                    // The operation is already off the deque and is never pushed to redo, so
                    // clearing leaves nothing to undo or redo. The bare throw keeps the original
                    // stack trace.
                    Clear();
                    throw;
                }

                _redoStack.Push(operation);
            }
        }

        public void Redo()
        {
            lock (_syncRoot)
            {
                // With an empty redo stack, Redo quietly does nothing instead of throwing.
                if (!_redoStack.TryPop(out var operation))
                {
                    return;
                }

                try
                {
                    operation.Do();
                }
                catch (Exception)
                {
                    // A failing Do wipes the history and rethrows, the same way Undo does.
                    Clear();
                    throw;
                }

                _undoStack.AddToBack(operation);
            }
        }

        /// <summary>
        /// Takes no lock itself, so the caller must already hold _syncRoot.
        /// </summary>
        private void Clear()
        {
            _undoStack.Clear();
            _redoStack.Clear();
        }
    }
}
