using Prisarix.Common.Guard;

namespace Eldeza.PropertyPage.CustomDescription;

/// <summary>
/// Names the boolean property of the same item that, while true, keeps the property page from
/// letting the user edit the property.
/// </summary>
[System.AttributeUsage(System.AttributeTargets.Property, Inherited = false)]
public sealed class ReadOnlyInPropertyPageWhenAttribute : System.Attribute
{
    public ReadOnlyInPropertyPageWhenAttribute(string nameOfPropertyProvidingReadOnlyState)
    {
        ThrowIf.Argument.IsNull(nameOfPropertyProvidingReadOnlyState, nameof(nameOfPropertyProvidingReadOnlyState));

        NameOfPropertyProvidingReadOnlyState = nameOfPropertyProvidingReadOnlyState;
    }

    public string NameOfPropertyProvidingReadOnlyState { get; }
}
