#nullable enable
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.Scaffolding;

namespace Eldeza.CadViewEntities
{
    [global::System.Diagnostics.DebuggerStepThrough]
    [global::Eldeza.Interceptors.InterceptorProxyClass()]
    public sealed partial class GuardFromConcurrentDisposeForConcurrentSpaceRigidViewEntity2DViewOsnapManager : global::System.IDisposable, global::Eldeza.CadViewEntities.IConcurrentSpaceRigidViewEntity2DViewOsnapManager, global::Eldeza.CadViewEntities.IConcurrentSpaceRigidViewEntity2DViewOsnapProvider
    {
        readonly global::Eldeza.CadViewEntities.IConcurrentSpaceRigidViewEntity2DViewOsnapManager __item0;
        readonly global::Eldeza.CadViewEntities.IConcurrentSpaceRigidViewEntity2DViewOsnapProvider __item1;
        readonly global::System.IDisposable __item2;
        private readonly global::Prisarix.Scaffolding.DisposeBlockerScopeManager _disposeBlockerScopeManager;

        internal  GuardFromConcurrentDisposeForConcurrentSpaceRigidViewEntity2DViewOsnapManager(object __value)
        {
            global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            this._disposeBlockerScopeManager = new global::Prisarix.Scaffolding.DisposeBlockerScopeManager();

            this.__item0 = (global::Eldeza.CadViewEntities.IConcurrentSpaceRigidViewEntity2DViewOsnapManager)(__value);
            this.__item1 = (global::Eldeza.CadViewEntities.IConcurrentSpaceRigidViewEntity2DViewOsnapProvider)(__value);
            this.__item2 = (global::System.IDisposable)(__value);
        }

        void global::Eldeza.CadViewEntities.IConcurrentSpaceRigidViewEntity2DViewOsnapManager.AddOsnapPoint(global::Prisarix.CadInterop.Objects.Primitives.ObjectId id, global::Prisarix.CadInterop.Objects.Primitives.OsnapMode osnapMode, in global::Prisarix.Common.ValueObjects.Common.Position3D original, in global::Prisarix.Common.ValueObjects.Common.Position3D projected)
        {
            AddOsnapPoint(id, osnapMode, original, projected);
        }

        public void AddOsnapPoint(global::Prisarix.CadInterop.Objects.Primitives.ObjectId id, global::Prisarix.CadInterop.Objects.Primitives.OsnapMode osnapMode, in global::Prisarix.Common.ValueObjects.Common.Position3D original, in global::Prisarix.Common.ValueObjects.Common.Position3D projected)
        {
            using var @__interceptorDisposeScope__ = this._disposeBlockerScopeManager.BeginDisposeBlockerScopeOrThrow();
            __item0.AddOsnapPoint(id, osnapMode, original, projected);
        }
        
        public void Invalidate(global::Prisarix.Collections.WriteProtected.ReadOnly.List.ReadOnlyList<global::Prisarix.CadInterop.Objects.Primitives.ObjectId> entitiesUnderCursor)
        {
            using var @__interceptorDisposeScope__ = this._disposeBlockerScopeManager.BeginDisposeBlockerScopeOrThrow();
            __item0.Invalidate(entitiesUnderCursor);
        }
        
        public bool TryGetOsnapPoint(global::Prisarix.Common.ValueObjects.Common.Position3D snappedPoint, out global::Prisarix.Common.ValueObjects.Common.Position3D original)
        {
            using var @__interceptorDisposeScope__ = this._disposeBlockerScopeManager.BeginDisposeBlockerScopeOrThrow();
            return __item1.TryGetOsnapPoint(snappedPoint, out original);
        }
        
        public bool TryGetOsnapPoint(global::Prisarix.CadInterop.Objects.Primitives.ObjectId id, global::Prisarix.Common.ValueObjects.Common.Position3D snappedPoint, out global::Prisarix.Common.ValueObjects.Common.Position3D original)
        {
            using var @__interceptorDisposeScope__ = this._disposeBlockerScopeManager.BeginDisposeBlockerScopeOrThrow();
            return __item1.TryGetOsnapPoint(id, snappedPoint, out original);
        }
        
        public void Dispose()
        {
            if (!this._disposeBlockerScopeManager.TryMarkDisposed())
            {
                return;
            }

            this._disposeBlockerScopeManager.WaitForAllScopesToComplete();
            __item2.Dispose();
        }

    }
}
#nullable restore
