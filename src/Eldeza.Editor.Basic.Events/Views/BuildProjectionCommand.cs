/*
 * Immutable request to build a projection for a view with a given projection matrix. It returns a
 * fallible output wrapping DwgProductViewData.
 */
using Eldeza.CommonValueObjects;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.RepositoryCommands.Base;
using Eldeza.Editor.Basic.Events.Resources;

namespace Eldeza.Editor.Basic.Events.Views
{
    public sealed class BuildProjectionCommand : IRepositoryCommand<IFallibleCommandOutput<DwgProductViewData>>
    {
        public ViewId ViewId
        {
            get;
        }

        public ProjectionTransformationMatrix ProjectionMatrix
        {
            get;
        }

        public BuildProjectionCommand(ViewId viewId, ProjectionTransformationMatrix projectionMatrix)
        {
            // Only the matrix is null-checked; the view id is stored as passed.
            Guard.ThrowIf.Argument.IsNull(projectionMatrix, nameof(projectionMatrix));

            ViewId = viewId;
            ProjectionMatrix = projectionMatrix;
        }

        public string Name => Strings.BuildProjectionCommand;
    }
}
