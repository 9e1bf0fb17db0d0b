/*
 * Builds one aggregate string for a column over a set of instances. GetAggregationString picks a
 * numeric or a text summation from the column's post-summation mask, and each summation evaluates
 * every instance's column value through the column value evaluator. A failed sum returns its error
 * message directly. A successful sum (a double or a string) is then fed as the sum value into the
 * post-summation mask. The mask converter turns that mask into an expression, and the expression
 * evaluator reduces it to the final string. Conversion or evaluation failures there yield the
 * FailedToCalculateValue resource text instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ExpressionEvaluator;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.ObjectWithEveryFamily;
using Eldeza.ModelsRepository.PropertyValueInfo;
using Eldeza.TableView.DataProvider.Data;
using Eldeza.TableView.DataProvider.Resources;
using Eldeza.Utils;

namespace Eldeza.TableView.DataProvider
{
    [InstancePerRequest(typeof(IProjectLifetimeTag))]
    internal sealed class TableViewColumnAggregator : ITableViewColumnAggregator
    {
        /// <summary>
        /// A single comparer is shared by all aggregator instances and used only by
        /// CompareAsColumnValuesThenOrdinal.
        /// </summary>
        private static readonly ColumnValueComparer ValueComparer = new ColumnValueComparer();

        private readonly IConcurrentExpressionEvaluator _expressionEvaluator;
        private readonly IConcurrentColumnValueEvaluator _columnValueEvaluator;
        private readonly IConcurrentTableViewMaskToExpressionConverter _maskToExpressionConverter;

        public TableViewColumnAggregator(IConcurrentExpressionEvaluator expressionEvaluator,
            IConcurrentColumnValueEvaluator columnValueEvaluator,
            IConcurrentTableViewMaskToExpressionConverter maskToExpressionConverter)
        {
            Guard.ThrowIf.Argument.IsNull(maskToExpressionConverter, nameof(maskToExpressionConverter));
            Guard.ThrowIf.Argument.IsNull(columnValueEvaluator, nameof(columnValueEvaluator));
            Guard.ThrowIf.Argument.IsNull(expressionEvaluator, nameof(expressionEvaluator));

            _expressionEvaluator = expressionEvaluator;
            _columnValueEvaluator = columnValueEvaluator;
            _maskToExpressionConverter = maskToExpressionConverter;
        }

        /// <inheritdoc />
        public string GetAggregationString(TableViewColumnReflection reflection, InstancesCollection instances,
            IPropertyValueInfoProvider valueInfoProvider)
        {
            Guard.ThrowIf.Argument.IsNull(valueInfoProvider, nameof(valueInfoProvider));
            Guard.ThrowIf.Argument.IsNull(instances, nameof(instances));
            Guard.ThrowIf.Argument.IsNull(reflection, nameof(reflection));

            // Only Text and Numeric are handled. Any other kind throws ArgumentOutOfRangeException
            // before any instance is evaluated.
            var summationKind = reflection.PostSummationMask.SummationKind;
            var sumResult = summationKind switch
            {
                SummationKind.Text => GetTextSum(reflection, instances, valueInfoProvider),
                SummationKind.Numeric => GetNumericSum(reflection, instances, valueInfoProvider),
                _ => throw new ArgumentOutOfRangeException(nameof(summationKind), summationKind, null)
            };

            // On error, the message itself becomes the column's aggregate text. On success, the
            // error slot holds an empty string and is ignored.
            if (!sumResult.TryGetResult(out var summationValue, out var errorMessage))
            {
                return errorMessage;
            }

            return EvaluatePostSummationMask(reflection.PostSummationMask, summationValue);
        }

        private SummationResult GetNumericSum(TableViewColumnReflection reflection, InstancesCollection instances,
            IPropertyValueInfoProvider valueInfoProvider)
        {
            var success = true;
            // An empty collection gives a sum of 0.0, which still counts as success.
            var sum = 0.0;
            foreach (var record in instances.Values)
            {
                // An evaluation failure stops at once with FailedToCalculateValue, even if earlier
                // values failed to parse.
                if (!_columnValueEvaluator.TryEvaluate(reflection, record, valueInfoProvider, out var valueString))
                {
                    return SummationResult.FromError(Strings.FailedToCalculateValue);
                }

                // A value that does not parse with the invariant culture only marks the sum as
                // failed. The loop goes on so that a later evaluation failure still takes
                // precedence. Example: "1.5", "x", "2" gives WrongDataType, while "1.5", "2" gives
                // 3.5.
                if (!valueString.TryParseWithInvariantCulture(out var valueDouble))
                {
                    success = false;
                    continue;
                }

                sum += valueDouble;
            }

            if (!success)
            {
                return SummationResult.FromError(Strings.WrongDataType);
            }

            return SummationResult.FromResult(sum);
        }

        private SummationResult GetTextSum(TableViewColumnReflection reflection, InstancesCollection instances,
            IPropertyValueInfoProvider valueInfoProvider)
        {
            // Text sums take three paths. No instances give an empty string, which still counts as
            // success. One instance gives its value unchanged, with no sorting or separator. More
            // instances are evaluated, sorted and joined.
            if (instances.Count == 0)
            {
                return SummationResult.FromResult(string.Empty);
            }

            if (instances.Count == 1)
            {
                if (!_columnValueEvaluator.TryEvaluate(reflection, instances.Values.Single(), valueInfoProvider,
                    out var value))
                {
                    return SummationResult.FromError(Strings.FailedToCalculateValue);
                }

                return SummationResult.FromResult(value);
            }

            // A single evaluation failure discards the values collected so far and returns
            // FailedToCalculateValue.
            var sums = new List<string>(instances.Count);
            foreach (var record in instances.Values)
            {
                if (!_columnValueEvaluator.TryEvaluate(reflection, record, valueInfoProvider, out var valueString))
                {
                    return SummationResult.FromError(Strings.FailedToCalculateValue);
                }

                sums.Add(valueString);
            }

            // Sorting before the join makes the text independent of the collection's order, except
            // for values that tie in every respect. For example, if ValueComparer treats "A" and
            // "a" as equal, the ordinal tiebreak puts "A" first.
            sums.Sort((x, y) => CompareAsColumnValuesThenOrdinal(x, y));

            return SummationResult.FromResult(string.Join(reflection.Separator, sums));
        }

        private static int CompareAsColumnValuesThenOrdinal(string x, string y)
        {
            var comparisonResult = ValueComparer.Compare(x, y);
            if (comparisonResult == 0)
            {
                // The result is always stable if the source collection (instances.Values) is also stable,
                // for example, if Instances collections (Dictionaries) are ordered during iterating.
                // To become unstable Instances dictionaries must not be ordered and containting different values
                // that are undistinguishable for ValueComparer')

                return string.CompareOrdinal(x, y);
            }

            return comparisonResult;
        }

        private string EvaluatePostSummationMask(TableViewPostSummationMask postSummationMask, object sum)
        {
            // The post-summation mask is wrapped in MaskWithDependencies, whose value equality and
            // precomputed hash give equal masks the same key for GetOrCreateExpressionByMask. The
            // sum's runtime type (double or string) is passed as the sum reference type.
            if (!_maskToExpressionConverter
                .GetOrCreateExpressionByMask(new MaskWithDependencies(postSummationMask))
                .TryFinishConversion(sum, sum.GetType(), out var convertedMask, out var parameters))
            {
                return Strings.FailedToCalculateValue;
            }

            // Only the converter's parameters feed the evaluation, and the second context argument
            // is null. The result is requested as a string, which the cast below relies on.
            var context = new ExpressionEvaluationContext(parameters, null);
            return _expressionEvaluator.TryEvaluate(convertedMask, context, typeof(string), out var result)
                ? (string) result
                : Strings.FailedToCalculateValue;
        }
    }
}
