// Stand-in for the CAD host's interop library (Prisarix.CadInterop): the host's licence protection service. No licence server or key exists here, so every request is refused.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Prisarix.CadInterop.Services
{
    /// <summary>
    /// Asked to license a product's features; this machine has no licence, so the answer is always
    /// no. The requests are kept.
    /// </summary>
    public sealed class ProtectionManager
    {
        private readonly List<ApplicationInformation> _requests = new();
        private readonly object _syncRoot = new();

        public IReadOnlyList<ApplicationInformation> Requests
        {
            get
            {
                lock (_syncRoot)
                {
                    return _requests.ToList();
                }
            }
        }

        public bool InitializeLicense(ApplicationInformation applicationInformation, params LicenseFeature[] features)
        {
            ArgumentNullException.ThrowIfNull(applicationInformation);
            ArgumentNullException.ThrowIfNull(features);
            lock (_syncRoot)
            {
                _requests.Add(applicationInformation);
            }

            return false;
        }
    }
}
