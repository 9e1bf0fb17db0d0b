namespace Eldeza.License;

/// <summary>
/// The licence status the features that need a licence read before they run.
/// </summary>
public interface IConcurrentLicenseStatusProvider
{
    LicenseStatus LicenseStatus { get; }
}
