using System.Threading;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;

namespace Eldeza.License;

/// <summary>
/// One status for the whole application lifetime: the start's check sets it, every reader sees the
/// last value set. Until the check has confirmed a licence the status is InvalidLicense, so nothing
/// that asks for a licence runs before the check or without it.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
internal sealed class ConcurrentLicenseStatusStore : IConcurrentLicenseStatusSetter, IConcurrentLicenseStatusProvider
{
    private int _licenseStatus = (int)LicenseStatus.InvalidLicense;

    public LicenseStatus LicenseStatus => (LicenseStatus)Volatile.Read(ref _licenseStatus);

    public void SetLicenseStatus(LicenseStatus licenseStatus) => Volatile.Write(ref _licenseStatus, (int)licenseStatus);
}
