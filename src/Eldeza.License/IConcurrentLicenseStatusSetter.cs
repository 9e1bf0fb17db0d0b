namespace Eldeza.License;

/// <summary>
/// Records the licence status found by the check at application start.
/// </summary>
public interface IConcurrentLicenseStatusSetter
{
    void SetLicenseStatus(LicenseStatus licenseStatus);
}
