/*
 * Handles the command that deletes a vertex from a view clip reference's outline. The shared base
 * supplies the reference's current outline and the point already mapped into the reference's
 * frame. This handler finds the vertex matching that point and removes it, or fails with the
 * point-not-found message when no vertex matches.
 */
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.RepositoryCommands.Handlers.Base;
using Eldeza.RepositoryCommands.Base;
using Eldeza.Editor.Basic.Events.ViewReferences;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.Connection;
using JetBrains.Annotations;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Eldeza.ModelsRepository.BasicData.ViewReferences;
using Prisarix.Common.ValueObjects.Common;
using Eldeza.Editor.Basic.Reactors.Resources;
using System.Diagnostics.CodeAnalysis;

namespace Eldeza.Editor.Basic.Reactors.ViewReferences
{
    [InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
    internal sealed class ConcurrentRemovePointFromViewClipReferenceCommandHandler
        : ConcurrentViewClipReferencePointCommandHandlerBase<RemovePointFromViewClipReferenceCommand>
    {
        public ConcurrentRemovePointFromViewClipReferenceCommandHandler(IConcurrentRepository repository)
            : base(repository, TransactionDescription.RemovingPointFromViewClipReference)
        {
            Guard.ThrowIf.Argument.IsNull(repository, nameof(repository));
        }

        protected override bool TryEditContour(ConstantList<Position3D> contour, Position3D position,
            out ConstantList<Position3D> editedContour, [MaybeNullWhen(true)] out string errorMessage)
        {
            // An uninitialised list throws here rather than reaching the vertex search.
            Guard.ThrowIf.Argument.IsStructNotInitialized(contour.IsValid, nameof(contour));

            // Because the point was mapped back through the inverse transformation, it has to
            // match a stored vertex in the reference's own frame, as TryFindVertexIndex decides,
            // and not a point in drawing coordinates.
            if (!ClipContourVertexEdit.TryFindVertexIndex((ReadOnlyList<Position3D>) contour, position,
                    out var vertexIndex))
            {
                editedContour = default;
                errorMessage = Strings.PointToRemoveNotFound;
                return false;
            }

            // The index found above is passed on, so the vertex that is removed is the one the
            // search matched.
            editedContour = ClipContourVertexEdit.RemoveVertex((ReadOnlyList<Position3D>) contour, vertexIndex);
            errorMessage = null;
            return true;
        }
    }
}
