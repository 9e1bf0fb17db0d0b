/*
 * Bundles the inputs for configuring a root lifetime: extra registrations, a list of strings
 * naming assembly interception exceptions, and a flag that enables logging interception.
 */
using System.Collections.Generic;
using Eldeza.Container;
using Prisarix.Common.Guard;

namespace Eldeza.Core.Container
{
    public sealed class RootLifetimeConfigurationParameters
    {
        public RootLifetimeConfigurationParameters(IReadOnlyList<IRegistration> additionalRegistrations,
                                                   IReadOnlyList<string> assemblyInterceptionExceptions,
                                                   bool enableLoggingIntercepting)
        {
            // Both lists must be non-null but may be empty. They are stored by reference, not
            // copied, so the caller's list object is the one later read.
            ThrowIf.Argument.IsNull(additionalRegistrations, nameof(additionalRegistrations));
            ThrowIf.Argument.IsNull(assemblyInterceptionExceptions, nameof(assemblyInterceptionExceptions));

            AdditionalRegistrations = additionalRegistrations;
            AssemblyInterceptionExceptions = assemblyInterceptionExceptions;
            EnableLoggingIntercepting = enableLoggingIntercepting;
        }

        public IReadOnlyList<IRegistration> AdditionalRegistrations { get; }
        public IReadOnlyList<string> AssemblyInterceptionExceptions { get; }
        public bool EnableLoggingIntercepting { get; }
    }
}
