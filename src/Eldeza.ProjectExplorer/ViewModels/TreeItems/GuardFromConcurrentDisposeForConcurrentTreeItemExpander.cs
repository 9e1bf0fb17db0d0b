/*
 * Wraps an object that is both an IConcurrentTreeItemExpander and an IDisposable so that disposal
 * does not overlap setup work. Each setup call runs inside a blocker scope from a per-instance
 * DisposeBlockerScopeManager. Dispose first asks the manager to mark the instance disposed and
 * returns at once if it declines; otherwise it waits until all open scopes have closed and only
 * then disposes the wrapped object.
 */
namespace Eldeza.ProjectExplorer.ViewModels.TreeItems
{
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::Eldeza.Interceptors.InterceptorProxyClassAttribute()]
    internal sealed class GuardFromConcurrentDisposeForConcurrentTreeItemExpander : global::System.IDisposable, global::Eldeza.ProjectExplorer.ViewModels.TreeItems.IConcurrentTreeItemExpander
    {
        private readonly global::Eldeza.ProjectExplorer.ViewModels.TreeItems.IConcurrentTreeItemExpander __item0;
        private readonly global::System.IDisposable __item1;
        private readonly global::Prisarix.Scaffolding.DisposeBlockerScopeManager _disposeBlockerScopeManager;

        internal GuardFromConcurrentDisposeForConcurrentTreeItemExpander (
            object __value)
        {
            global::Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            // The manager belongs to this wrapper, so it only tracks calls made through this
            // instance, not calls made on the wrapped object directly.
            this._disposeBlockerScopeManager = new global::Prisarix.Scaffolding.DisposeBlockerScopeManager();
            this.__item0 = ((global::Eldeza.ProjectExplorer.ViewModels.TreeItems.IConcurrentTreeItemExpander)__value);
            this.__item1 = ((global::System.IDisposable)__value);
        }

        public void SetupTreeItem (global::Eldeza.ProjectExplorer.ViewModels.TreeItems.CategorizedTreeItem treeItem)
        {
            // The using block closes the scope when the call ends, by return or by exception, so a
            // waiting Dispose is not held up by a failed setup call.
            using (this._disposeBlockerScopeManager.BeginDisposeBlockerScopeOrThrow())
            {
                this.__item0.SetupTreeItem(
                    treeItem: treeItem);
            }
        }

        public void SetupTreeItems (global::Prisarix.Collections.WriteProtected.ReadOnly.List.ReadOnlyList<global::Eldeza.ProjectExplorer.ViewModels.TreeItems.CategorizedTreeItem> treeItems)
        {
            using (this._disposeBlockerScopeManager.BeginDisposeBlockerScopeOrThrow())
            {
                this.__item0.SetupTreeItems(
                    treeItems: treeItems);
            }
        }

        public void Dispose ()
        {
            // When the manager declines to mark the instance disposed, this call neither waits nor
            // disposes anything.
            var __shouldNotDispose = (this._disposeBlockerScopeManager.TryMarkDisposed() == false);
            if (__shouldNotDispose)
            {
                return;
            }

            // Waiting first means setup calls already inside a scope finish against an object that
            // has not yet been disposed.
            this._disposeBlockerScopeManager.WaitForAllScopesToComplete();
            this.__item1.Dispose();
        }
    }
}
