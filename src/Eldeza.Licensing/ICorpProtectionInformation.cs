namespace Eldeza.Licensing;

/// <summary>
/// The corporate licence's feature.
/// </summary>
public interface ICorpProtectionInformation
{
    string FeatureName { get; }

    string VersionName { get; }
}
