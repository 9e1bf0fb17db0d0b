/*
 * Immutable holder for the outcome of moving a gripped object: the transformation applied, the
 * event arguments for the move, and additional parameters for the moved object. All three are
 * required and set once in the constructor.
 */
using Eldeza.Editor.Basic.Events.Griping;
using Eldeza.ServerUtils.Moving.DependencyProviders;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Editor.Basic.Reactors.Griping
{
    internal sealed class GripMoveResult
    {
        public GripMoveResult(
            TransformationMatrix transform,
            GripSpaceObjectMovedEventArgs eventArgs,
            MovedObjectAdditionalParameters additionalParameters)
        {
            // Checks run in reverse parameter order, so if every argument is null, the exception
            // names additionalParameters.
            Guard.ThrowIf.Argument.IsNull(additionalParameters, nameof(additionalParameters));
            Guard.ThrowIf.Argument.IsNull(eventArgs, nameof(eventArgs));
            Guard.ThrowIf.Argument.IsNull(transform, nameof(transform));

            Transform = transform;
            EventArgs = eventArgs;
            AdditionalParameters = additionalParameters;
        }

        public TransformationMatrix Transform
        {
            get;
        }

        public GripSpaceObjectMovedEventArgs EventArgs
        {
            get;
        }

        public MovedObjectAdditionalParameters AdditionalParameters
        {
            get;
        }
    }
}
