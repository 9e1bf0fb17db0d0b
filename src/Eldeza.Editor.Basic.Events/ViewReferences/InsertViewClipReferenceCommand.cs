/*
 * Immutable description of a new view clip reference from a source view into a target view. It
 * holds a placement transformation, a base contour of 3D points, a height and a separate content
 * transformation.
 */
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.RepositoryCommands.Base;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.ValueObjects.Common;
using Eldeza.Editor.Basic.Events.Resources;

namespace Eldeza.Editor.Basic.Events.ViewReferences
{
    public sealed class InsertViewClipReferenceCommand : IFallibleRepositoryCommand<EmptyOutput>
    {
        /// <summary>
        /// The two view ids are not compared, so one view may be given as both source and target.
        /// </summary>
        public InsertViewClipReferenceCommand(ViewId sourceViewId, ViewId targetViewId, TransformationMatrix transformation, ConstantList<Position3D> baseContour, Length height, TransformationMatrix contentTransformation)
        {
            Guard.ThrowIf.Argument.IsNull(transformation, nameof(transformation));
            // Only the list's initialization is checked, not its point count, so a contour of any
            // length passes.
            Guard.ThrowIf.Argument.IsStructNotInitialized(baseContour.IsValid, nameof(baseContour));
            // The three reference arguments and the contour are all checked before any property is
            // set.
            Guard.ThrowIf.Argument.IsNull(height, nameof(height));
            Guard.ThrowIf.Argument.IsNull(contentTransformation, nameof(contentTransformation));

            SourceViewId = sourceViewId;
            TargetViewId = targetViewId;
            Transformation = transformation;
            BaseContour = baseContour;
            Height = height;
            ContentTransformation = contentTransformation;
        }

        public string Name => Strings.InsertViewClipReferenceCommand;

        public ViewId SourceViewId
        {
            get;
        }

        public ViewId TargetViewId
        {
            get;
        }

        public TransformationMatrix Transformation
        {
            get;
        }

        public ConstantList<Position3D> BaseContour
        {
            get;
        }

        public Length Height
        {
            get;
        }

        public TransformationMatrix ContentTransformation
        {
            get;
        }
    }
}
