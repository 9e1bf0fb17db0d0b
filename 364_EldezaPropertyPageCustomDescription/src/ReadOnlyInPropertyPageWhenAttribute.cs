using Prisarix.Common.Guard;

namespace Eldeza.PropertyPage.CustomDescription;

/// <summary>
/// Names the boolean property of the same item that, while true, keeps the property page from
/// letting the user edit the property.
/// </summary>
[System.AttributeUsage(System.AttributeTargets.Property, Inherited = false)]
public sealed class ReadOnlyInPropertyPageWhenAttribute : System.Attribute
{
    public ReadOnlyInPropertyPageWhenAttribute(string conditionPropertyName)
    {
        ThrowIf.Argument.IsNull(conditionPropertyName, nameof(conditionPropertyName));

        ConditionPropertyName = conditionPropertyName;
    }

    public string ConditionPropertyName { get; }
}
