/*
 * Flags a column reflection tree item whose visible post-summation mask cannot become an
 * expression that compiles to text. The mask goes to the mask-to-expression converter and is
 * finished with a sample sum whose type follows the summation kind. The resulting expression
 * string and parameters are then compiled by the expression evaluator with string as the result
 * type. If the conversion or the compilation fails, the error message names the sum type, using
 * its localized name from the type definition schema.
 */
using Prisarix.Common.Guard;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ExpressionEvaluator;
using Eldeza.TableView.DataProvider;
using Eldeza.TableView.Visualization.Implementation.TreeItems;
using Eldeza.TableView.Visualization.Resources;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Functional;

namespace Eldeza.TableView.Visualization.Implementation.TreeItemValidators
{
    [InstancePerRequest(typeof(IProjectLifetimeTag))]
    internal sealed class IncorrectTypesInPostSummationMaskErrorProvider : ITableViewColumnReflectionErrorProvider
    {
        private readonly IConcurrentExpressionEvaluator _expressionEvaluator;
        private readonly IConcurrentTypeDefinitionSchema _typeDefinitionSchema;
        private readonly IConcurrentTableViewMaskToExpressionConverter _maskToExpressionConverter;

        public IncorrectTypesInPostSummationMaskErrorProvider(
            IConcurrentExpressionEvaluator expressionEvaluator,
            IConcurrentTypeDefinitionSchema typeDefinitionSchema,
            IConcurrentTableViewMaskToExpressionConverter maskToExpressionConverter)
        {
            Guard.ThrowIf.Argument.IsNull(expressionEvaluator, nameof(expressionEvaluator));
            Guard.ThrowIf.Argument.IsNull(typeDefinitionSchema, nameof(typeDefinitionSchema));
            Guard.ThrowIf.Argument.IsNull(maskToExpressionConverter, nameof(maskToExpressionConverter));

            _expressionEvaluator = expressionEvaluator;
            _typeDefinitionSchema = typeDefinitionSchema;
            _maskToExpressionConverter = maskToExpressionConverter;
        }

        /// <summary>
        /// Returns true with a localized message when the mask is invalid, and false with an empty
        /// string when it is valid or hidden.
        /// </summary>
        public bool DoesTreeItemHaveError(TableViewColumnReflectionTreeItem treeItem, out string error)
        {
            Guard.ThrowIf.Argument.IsNull(treeItem, nameof(treeItem));

            // A hidden post-summation mask is not validated, so an invalid mask is not reported
            // while it stays hidden.
            if (!treeItem.PostSummationMaskVisibility)
            {
                error = string.Empty;
                return false;
            }

            var postSummationMask = treeItem.PostSummationMask.PostSummationMask;
            // The || short-circuits, so compilation runs only after a successful conversion, the
            // only case where expressionString and parameters are filled. For SummationKind.Text
            // the conversion gets an empty string and typeof(string); for any other kind it gets
            // 0d and typeof(double). Either way the compile target is string.
            if (!_maskToExpressionConverter
                .GetOrCreateExpressionByMask(new MaskWithDependencies(postSummationMask))
                .TryFinishConversion(GetCheckedSum(postSummationMask.SummationKind), GetSumType(postSummationMask.SummationKind), out var expressionString, out var parameters)
                || !_expressionEvaluator.TryCompile(
                    expressionString,
                    new(parameters, null),
                    typeof(string)))
            {
                // Uses the same GetSumType mapping, so a Text kind reports the string type's
                // localized name and every other kind reports the double type's.
                error = GetPostSummationMaskErrorString(postSummationMask.SummationKind);
                return true;
            }

            error = string.Empty;
            return false;
        }

        private string GetPostSummationMaskErrorString(SummationKind summationKind)
        {
            return Strings.PostSummationMaskIsInvalid(
                _typeDefinitionSchema.GetTypeDefinition(GetSumType(summationKind)).LocalizedName);
        }

        /// <summary>
        /// Only Text maps to string; every other value falls to the discard arm and maps to double.
        /// </summary>
        private static Type GetSumType(SummationKind summationKind)
        {
            return summationKind switch
            {
                SummationKind.Text => typeof(string),
                _ => typeof(double),
            };
        }

        /// <summary>
        /// The sum the mask is compiled with: an empty text or zero, of the kind's sum type; only its type takes part in
        /// the check.
        /// </summary>
        private static object GetCheckedSum(SummationKind summationKind)
        {
            return summationKind == SummationKind.Text ? string.Empty : 0d;
        }
    }
}
