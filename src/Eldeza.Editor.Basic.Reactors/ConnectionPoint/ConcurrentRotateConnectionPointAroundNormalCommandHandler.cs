/*
 * Rotates a connection point about its local Z axis, treated as its normal, by the angle the
 * command carries. The shared base class chooses which transformation to rewrite. This class
 * supplies the matrix form for constant values and a textual form for delegate and formula
 * expressions. In the textual form, the angle is embedded as a culture-invariant radian literal.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Editor.Basic.Events.ConnectionPoint;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.Services;
using Prisarix.Common.ValueObjects.Common;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;

namespace Eldeza.Editor.Basic.Reactors.ConnectionPoint
{
    [InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
    internal sealed class ConcurrentRotateConnectionPointAroundNormalCommandHandler
    : ConcurrentConnectionPointTransformationCommandHandlerBase<RotateConnectionPointAroundNormalCommand>
    {
        private const string FunctionName = "RotateAroundZAxis";

        public ConcurrentRotateConnectionPointAroundNormalCommandHandler(IConcurrentRepository repository, IConcurrentFamilyFacadeFieldIdProvider familyFacadeFieldIdProvider)
            : base(repository, familyFacadeFieldIdProvider, TransactionDescription.RotatingConnectionPointAroundNormal)
        {
            Guard.ThrowIf.Argument.IsNull(repository);
            Guard.ThrowIf.Argument.IsNull(familyFacadeFieldIdProvider);
        }

        protected override TransformationMatrix TransformConstantValue(TransformationMatrix transformation, RotateConnectionPointAroundNormalCommand command)
        {
            Guard.ThrowIf.Argument.IsNull(transformation);
            Guard.ThrowIf.Argument.IsNull(command);

            // Multiplies on the right by a rotation about the Z axis built from the identity,
            // using the command's angle.
            return transformation * TransformationMatrix.Identity.RotateCoordinateSystem(Vector3.ZAxis, command.Angle);
        }

        protected override string TransformDelegateValue(string expression, RotateConnectionPointAroundNormalCommand command)
        {
            Guard.ThrowIf.Argument.IsNull(expression);
            Guard.ThrowIf.Argument.IsNull(command);

            return AppendRotationToExpression(expression, command.Angle);
        }

        /// <summary>
        /// Always returns true, so formula-driven points are always rewritten.
        /// </summary>
        protected override bool TryTransformFormulaValue(string expression, RotateConnectionPointAroundNormalCommand command, [MaybeNullWhen(false)] out string transformedExpression)
        {
            Guard.ThrowIf.Argument.IsNull(expression);
            Guard.ThrowIf.Argument.IsNull(command);

            transformedExpression = AppendRotationToExpression(expression, command.Angle);
            return true;
        }

        private static string AppendRotationToExpression(string currentExpression, Angle angle)
        {
            // Converts the angle to a plain double in radians, so the expression always carries
            // radians whatever unit the angle was created in.
            double radiansValue = Prisarix.Common.InternationalSystemOfUnits.Access.ValueObjectsAccess.Radian.ValueInRadian(angle.Radian);
            // The "R" round-trip format keeps enough digits for the value to parse back exactly.
            // The invariant culture keeps a period as the decimal separator, so 0.5 stays "0.5"
            // rather than "0,5" under cultures that use a comma.
            string argument = radiansValue.ToString("R", CultureInfo.InvariantCulture);

            // For an angle of 0.5 radians, the formula "x" becomes "(x) *
            // RotateAroundZAxis(Radian(0.5))". The parentheses keep the old expression intact as
            // the left operand.
            return $"({currentExpression}) * {FunctionName}(Radian({argument}))";
        }
    }
}
