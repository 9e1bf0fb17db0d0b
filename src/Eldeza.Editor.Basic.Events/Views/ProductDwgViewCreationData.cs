/*
 * Immutable creation settings for a DWG view: a name, whether a projection is shown, and the
 * projection matrix. Callers use either the public constructor, which fills in the identity
 * matrix, or the factory, which always sets ShowProjection to true with the given matrix.
 */
using Eldeza.CommonValueObjects;

namespace Eldeza.Editor.Basic.Events.Views
{
    public sealed class ProductDwgViewCreationData
    {
        /// <summary>
        /// Either value of showProjection keeps the identity matrix; passing false gives a view
        /// without projection.
        /// </summary>
        public ProductDwgViewCreationData(string viewName, bool showProjection)
            : this(viewName, showProjection, ProjectionTransformationMatrix.Identity)
        {
            Guard.ThrowIf.Argument.IsNull(viewName, nameof(viewName));
        }

        public static ProductDwgViewCreationData CreateDataWithProjection(string viewName, ProjectionTransformationMatrix projectionTransformationMatrix)
        {
            // Both arguments are null-checked before the private constructor runs.
            Guard.ThrowIf.Argument.IsNull(projectionTransformationMatrix, nameof(projectionTransformationMatrix));
            Guard.ThrowIf.Argument.IsNull(viewName, nameof(viewName));

            return new ProductDwgViewCreationData(viewName, true, projectionTransformationMatrix);
        }

        /// <summary>
        /// Private, so ShowProjection true with a non-identity matrix can only come from the
        /// factory.
        /// </summary>
        private ProductDwgViewCreationData(string viewName, bool showProjection, ProjectionTransformationMatrix projectionTransformationMatrix)
        {
            ViewName = viewName;
            ShowProjection = showProjection;
            ProjectionTransformationMatrix = projectionTransformationMatrix;
        }
        public string ViewName
        {
            get;
        }

        public bool ShowProjection
        {
            get;
        }

        public ProjectionTransformationMatrix ProjectionTransformationMatrix
        {
            get;
        }
    }
}
