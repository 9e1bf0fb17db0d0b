/*
 * Binds the generic concurrent reactor aggregator to editor reactors. It hands the base the same
 * holder type that CadEditorReactor reads its listeners from, and adds nothing beyond a null check
 * on that holder.
 */
using Eldeza.CadPlatform.Reactors.EditorReactors;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;

namespace Eldeza.CadPlatform.Implementation.Reactors.EditorReactors;

[ResolveReactor(typeof(IApplicationLifetimeTag))]
internal sealed class ConcurrentEditorReactorAggregator : ConcurrentReactorAggregator<Eldeza.CadPlatform.Reactors.EditorReactors.IEditorReactor>
{        
    public ConcurrentEditorReactorAggregator(IConcurrentReactorListenerHolder<Eldeza.CadPlatform.Reactors.EditorReactors.IEditorReactor> editorReactorHolder) : base(editorReactorHolder)
    {
        Guard.ThrowIf.Argument.IsNull(editorReactorHolder, nameof(editorReactorHolder));
    }
}
