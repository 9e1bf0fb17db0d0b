namespace Eldeza.Licensing;

/// <summary>
/// The product's own licence feature, and the icon the host shows with the licence.
/// </summary>
public interface IProductProtectionInformation
{
    string FeatureName { get; }

    string VersionName { get; }

    object? Icon { get; }
}
