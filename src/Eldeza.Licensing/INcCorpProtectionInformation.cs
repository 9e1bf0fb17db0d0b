namespace Eldeza.Licensing;

/// <summary>
/// The corporate licence's feature under the Nc name.
/// </summary>
public interface INcCorpProtectionInformation
{
    string FeatureName { get; }

    string VersionName { get; }
}
