/*
 * Handles the command that adds a vertex to a view clip reference's outline. The shared base finds
 * the reference, maps the command's point into the reference's frame and calls TryEditContour.
 * This handler supplies only the edit: it rejects an empty outline and otherwise inserts the point
 * at the edge nearest to it.
 */
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.RepositoryCommands.Handlers.Base;
using Eldeza.RepositoryCommands.Base;
using Eldeza.Editor.Basic.Events.ViewReferences;
using Eldeza.ModelsRepository.Connection;
using JetBrains.Annotations;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Eldeza.ModelsRepository.BasicData.ViewReferences;
using Prisarix.Common.ValueObjects.Common;
using System.Diagnostics.CodeAnalysis;

namespace Eldeza.Editor.Basic.Reactors.ViewReferences
{
    [InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
    internal sealed class ConcurrentAddPointToViewClipReferenceCommandHandler
        : ConcurrentViewClipReferencePointCommandHandlerBase<AddPointToViewClipReferenceCommand>
    {
        public ConcurrentAddPointToViewClipReferenceCommandHandler(IConcurrentRepository repository)
            : base(repository, TransactionDescription.AddingPointToViewClipReference)
        {
            Guard.ThrowIf.Argument.IsNull(repository, nameof(repository));
        }

        protected override bool TryEditContour(ConstantList<Position3D> contour, Position3D position,
            out ConstantList<Position3D> editedContour, [MaybeNullWhen(true)] out string errorMessage)
        {
            // A default, uninitialised list fails this guard and throws instead of being treated
            // as an empty outline.
            Guard.ThrowIf.Argument.IsStructNotInitialized(contour.IsValid, nameof(contour));

            // With no vertices there is no edge to insert into, so the command fails with the
            // too-few-vertices message.
            if (contour.IsEmpty)
            {
                editedContour = default;
                errorMessage = ClipContourValidationError.TooFewVertices.ToMessage();
                return false;
            }

            editedContour = ClipContourVertexEdit.InsertAtNearestEdge((ReadOnlyList<Position3D>) contour, position);
            errorMessage = null;
            return true;
        }
    }
}
