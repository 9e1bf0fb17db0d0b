/*
 * Records a single change to a transient family property as an object and replays it later through
 * Apply. Value and ValueIfEditable carry a typed value and route it through AsPropertyOf, so a
 * property stored as another type gets a converting wrapper. Formula and Dependent call the
 * property directly, with no type conversion.
 */
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Implementation.ObjectsProperties;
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
    /// <summary>
    /// Protected, so only derived types such as the nested variants can be created.
    /// </summary>
    protected TransientFamilyPendingChange()
    {
    }

    public sealed class Value<T> : TransientFamilyPendingChange
    {
        private readonly T _value;
        private readonly IConcurrentPropertyInstanceSerializedAsDifferentTypeProvider _serializedAsDifferentTypeProvider;

        public Value(T value, IConcurrentPropertyInstanceSerializedAsDifferentTypeProvider serializedAsDifferentTypeProvider)
        {
            _value = value;
            _serializedAsDifferentTypeProvider = serializedAsDifferentTypeProvider;
        }

        /// <summary>
        /// A property stored as another type than T is written through the schema's converter.
        /// </summary>
        public override void Apply(IPropertyInstance property)
        {
            // Writes without checking IsEditable, unlike ValueIfEditable.
            AsPropertyOf<T>(property, _serializedAsDifferentTypeProvider).SetTransientValue(_value);
        }
    }

    public sealed class ValueIfEditable<T> : TransientFamilyPendingChange
    {
        private readonly T _value;
        private readonly IConcurrentPropertyInstanceSerializedAsDifferentTypeProvider _serializedAsDifferentTypeProvider;

        public ValueIfEditable(T value, IConcurrentPropertyInstanceSerializedAsDifferentTypeProvider serializedAsDifferentTypeProvider)
        {
            _value = value;
            _serializedAsDifferentTypeProvider = serializedAsDifferentTypeProvider;
        }

        /// <summary>
        /// The write is silently skipped when the property is not editable at apply time.
        /// </summary>
        public override void Apply(IPropertyInstance property)
        {
            var actualProperty = AsPropertyOf<T>(property, _serializedAsDifferentTypeProvider);
            // Editability is read on the converted property at the time Apply runs, not when the
            // change was recorded.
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
            // Passes the variable ids and the expression unchanged; the property, not this class,
            // interprets them.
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
            // Passes only the source field id; this change stores no value of its own.
            property.SetTransientValueDependent(_valueSource);
        }
    }

    /// <summary>
    /// Each variant decides how it writes to the given property instance.
    /// </summary>
    public abstract void Apply(IPropertyInstance property);

    private static IPropertyInstance<T> AsPropertyOf<T>(IPropertyInstance property,
        IConcurrentPropertyInstanceSerializedAsDifferentTypeProvider serializedAsDifferentTypeProvider)
    {
        // The type match is exact. A ValueType that is a base or subclass of T, or a nullable form
        // of it, still goes to the provider instead of being cast directly.
        return property.ValueType == typeof(T)
            ? (IPropertyInstance<T>)property
            : serializedAsDifferentTypeProvider.GetPropertyInstance<T>(property);
    }
}
