/*
 * Holds expression parameters as three index-aligned lists of values, declared types and optional
 * valid ranges. The constructor is private, so instances come only from Empty or from Builder.
 * Each Add appends one entry to all three builders, which keeps them the same length, and
 * MoveToExpressionParameters turns the builders into the constant lists of a new instance.
 */
using System;
using Eldeza.CommonValueObjects;
using Eldeza.Functional;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.ExpressionEvaluator
{
    public sealed class ExpressionParameters
    {
        public static readonly ExpressionParameters Empty = new ExpressionParameters(
            ConstantList<object>.Empty,
            ConstantList<Type>.Empty,
            ConstantList<Optional<RangeValues>>.Empty);

        private ExpressionParameters(ConstantList<object> values, ConstantList<Type> types, ConstantList<Optional<RangeValues>> rangesValidValues)
        {
            Values = values;
            Types = types;
            RangesValidValues = rangesValidValues;
        }

        public ConstantList<object> Values { get; }
        public ConstantList<Type> Types { get; }
        public ConstantList<Optional<RangeValues>> RangesValidValues { get; }

        public sealed class Builder
        {
            private ConstantList<object>.Builder _valuesBuilder;
            private ConstantList<Type>.Builder _typesBuilder;
            private ConstantList<Optional<RangeValues>>.Builder _rangeValuesBuilder;

            /// <summary>
            /// Capacity only presizes the three builders; a negative value throws, while zero is
            /// allowed.
            /// </summary>
            public Builder(int capacity)
            {
                Guard.ThrowIf.Argument.Negative(capacity, nameof(capacity));

                _valuesBuilder = ConstantList.CreateBuilder<object>(capacity);
                _typesBuilder = ConstantList.CreateBuilder<Type>(capacity);
                _rangeValuesBuilder = ConstantList.CreateBuilder<Optional<RangeValues>>(capacity);
            }

            public void Add(object value, Type type)
            {
                Guard.ThrowIf.Argument.IsNull(value, nameof(value));
                Guard.ThrowIf.Argument.IsNull(type, nameof(type));
                
                // Passes no range rather than skipping the range list, so that this entry still
                // takes a slot there and the indices stay aligned.
                Add(value, type, Optional<RangeValues>.None);
            }

            public void Add(object value, Type type, Optional<RangeValues> rangeValues)
            {
                // A null value or type throws before anything is appended, so a failed call never
                // leaves the three lists with different lengths.
                Guard.ThrowIf.Argument.IsNull(value, nameof(value));
                Guard.ThrowIf.Argument.IsNull(type, nameof(type));
                
                _valuesBuilder.Add(value);
                _typesBuilder.Add(type);
                _rangeValuesBuilder.Add(rangeValues);
            }

            public ExpressionParameters MoveToExpressionParameters()
            {
                // Passes the three MoveToConstant results in the order the constructor expects:
                // values, then types, then ranges.
                return new ExpressionParameters(_valuesBuilder.MoveToConstant(), _typesBuilder.MoveToConstant(),
                    _rangeValuesBuilder.MoveToConstant());
            }
        }
    }
}
