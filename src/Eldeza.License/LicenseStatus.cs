using System;

namespace Eldeza.License;

/// <summary>
/// The licence status found at application start. Flags, so a failed licence and a missing module
/// can be reported at once.
/// </summary>
[Flags]
public enum LicenseStatus
{
    AllRight = 0,

    InvalidLicense = 1,

    InvalidNanoEnvironment = 2
}
