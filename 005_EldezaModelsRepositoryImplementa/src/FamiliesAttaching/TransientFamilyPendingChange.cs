using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.ObjectsProperties;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.CodeConventions.Attributes;

namespace Eldeza.ModelsRepository.Implementation.FamiliesAttaching;

/// <summary>
/// One pending change for a single property of a transient family. Apply writes it to the property
/// once the family is attached.
/// </summary>
[NeedDiagnosticLogging(DeepParameterInspection = true)]
internal abstract class TransientFamilyPendingChange
{
    protected TransientFamilyPendingChange()
    {
    }

    public sealed class Value<T> : TransientFamilyPendingChange
    {
        private readonly T _value;

        public Value(T value)
        {
            _value = value;
        }

        /// <summary>
        /// The cast expects the property's value type to be T. A property of another type throws
        /// InvalidCastException.
        /// </summary>
        public override void Apply(IPropertyInstance property)
        {
            ((IPropertyInstance<T>)property).SetTransientValue(_value);
        }
    }

    public sealed class ValueIfEditable<T> : TransientFamilyPendingChange
    {
        private readonly T _value;

        public ValueIfEditable(T value)
        {
            _value = value;
        }

        /// <summary>
        /// The write is silently skipped when the property is not editable at apply time.
        /// </summary>
        public override void Apply(IPropertyInstance property)
        {
            var actualProperty = (IPropertyInstance<T>)property;
            if (actualProperty.IsEditable)
            {
                actualProperty.SetTransientValue(_value);
            }
        }
    }

    public sealed class Formula : TransientFamilyPendingChange
    {
        private readonly ConstantList<InstanceFieldId> _variables;
        private readonly string _expression;

        public Formula(ConstantList<InstanceFieldId> variables, string expression)
        {
            _variables = variables;
            _expression = expression;
        }

        public override void Apply(IPropertyInstance property)
        {
            property.SetTransientValueFormula(_variables, _expression);
        }
    }

    public sealed class Dependent : TransientFamilyPendingChange
    {
        private readonly InstanceFieldId _valueSource;

        public Dependent(InstanceFieldId valueSource)
        {
            _valueSource = valueSource;
        }

        public override void Apply(IPropertyInstance property)
        {
            property.SetTransientValueDependent(_valueSource);
        }
    }

    public abstract void Apply(IPropertyInstance property);
}
