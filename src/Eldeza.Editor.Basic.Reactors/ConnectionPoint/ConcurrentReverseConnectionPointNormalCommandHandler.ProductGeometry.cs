/*
 * Reverses a connection point's normal by rotating it half a turn (π radians) about its local Y
 * axis. The command carries no parameters for this. A constant transformation is multiplied by the
 * rotation matrix on the right. Delegate and formula expressions are rewritten as text with the
 * same rotation appended, so every kind of transformation gets the same flip.
 */
using Eldeza.Editor.Basic.Events.ConnectionPoint;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData.QueryModel.Products;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider.ProductClassification;
using Eldeza.ModelsRepository.DataProvider.ProductGeometry;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.Products.Fields.Expression;
using Eldeza.ModelsRepository.Services;
using Eldeza.RepositoryCommands.Base;
using Prisarix.Common.ValueObjects.Common;
using System.Linq.Expressions;

namespace Eldeza.Editor.Basic.Reactors.ConnectionPoint
{
    internal sealed class ConcurrentReverseConnectionPointNormalCommandHandler
    : ConcurrentConnectionPointTransformationCommandHandlerBase<ReverseConnectionPointNormalCommand>
    {
        private const string FunctionName = "RotateAroundYAxis";

        public ConcurrentReverseConnectionPointNormalCommandHandler(IConcurrentRepository repository, IConcurrentFamilyFacadeFieldIdProvider familyFacadeFieldIdProvider)
            : base(repository, familyFacadeFieldIdProvider, TransactionDescription.SetConnectionPointNormal)
        {
            Guard.ThrowIf.Argument.IsNull(repository);
            Guard.ThrowIf.Argument.IsNull(familyFacadeFieldIdProvider);
        }

        protected override TransformationMatrix TransformConstantValue(TransformationMatrix transformation, ReverseConnectionPointNormalCommand command)
        {
            // Multiplies the existing matrix on the right by a rotation of Math.PI about the Y
            // axis built from the identity.
            return transformation * TransformationMatrix.Identity.RotateCoordinateSystem(Vector3.YAxis, Math.PI);
        }

        protected override string TransformDelegateValue(string expression, ReverseConnectionPointNormalCommand command)
        {
            return AppendRotationToExpression(expression);
        }

        /// <summary>
        /// Always returns true, so formula-driven points are always rewritten and never skipped.
        /// </summary>
        protected override bool TryTransformFormulaValue(string expression, ReverseConnectionPointNormalCommand command, out string transformedExpression)
        {
            transformedExpression = AppendRotationToExpression(expression);
            return true;
        }

        private static string AppendRotationToExpression(string currentExpression)
        {
            // The parentheses keep the whole existing expression as the left operand. For example,
            // "a + b" becomes "(a + b) * RotateAroundYAxis()", not "a + b * RotateAroundYAxis()".
            // Reversing twice nests the call: "((a + b) * RotateAroundYAxis()) *
            // RotateAroundYAxis()".
            return $"({currentExpression}) * {FunctionName}()";
        }
    }
}
