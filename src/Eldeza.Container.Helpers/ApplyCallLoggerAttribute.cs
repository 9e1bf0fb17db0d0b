namespace Eldeza.Container.Helpers;

/// <summary>
/// Marks a registered class whose calls are logged through its generated <c>CallLoggerFor*</c> proxy.
/// </summary>
[AttributeUsage(AttributeTargets.Class, Inherited = false)]
public sealed class ApplyCallLoggerAttribute : Attribute
{
}
