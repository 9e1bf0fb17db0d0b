namespace Eldeza.Licensing;

/// <summary>
/// The BIM package's licence feature.
/// </summary>
public interface IBimProtectionInformation
{
    string FeatureName { get; }

    string VersionName { get; }
}
