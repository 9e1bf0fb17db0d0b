using System.Diagnostics.CodeAnalysis;
using Eldeza.ExpressionEvaluator;

namespace Eldeza.TableView.DataProvider
{
    internal sealed partial class PartiallyConvertedToExpressionMask
    {
        /// <summary>
        /// Resolves each reference in its placeholder's order ({0}, {1}, ...) into the expression's
        /// parameters; a reference that gives no value of a known type (<see cref="MaskReferenceValue.Empty"/>)
        /// leaves the mask unfinished.
        /// </summary>
        private bool TryFinishConversion(TableViewMaskReferenceValueProvider valueProvider,
            [MaybeNullWhen(false)] out string mask, [MaybeNullWhen(false)] out ExpressionParameters parameters)
        {
            var builder = new ExpressionParameters.Builder(_references.Count);
            foreach (var reference in _references)
            {
                var value = reference.GetValue(valueProvider);
                if (value == MaskReferenceValue.Empty)
                {
                    mask = null;
                    parameters = null;
                    return false;
                }

                builder.Add(value.Value, value.Type, value.RangeValues);
            }

            mask = _mask;
            parameters = builder.MoveToExpressionParameters();
            return true;
        }
    }
}
