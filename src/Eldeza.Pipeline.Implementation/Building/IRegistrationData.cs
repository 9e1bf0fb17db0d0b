/*
 * Contract through which a registration's stored data is instantiated and turned into dependency
 * edges. Callers pass the shared RegistrationContext back in so that creation can reach other
 * registrations.
 */
using Eldeza.Functional;
using Eldeza.Pipeline.Building;
using Eldeza.Pipeline.Diagnostics;


namespace Eldeza.Pipeline.Implementation.Building
{
    /// <summary>
    /// Per-registration state: creates the block instance and its dependency edges.
    /// </summary>
    internal interface IRegistrationData
    {
        /// <summary>
        /// Holds no value until an instance exists; RegistrationContext.RegisterInstantiation
        /// asserts that it is still empty.
        /// </summary>
        Optional<ICreatedInfo> InstanceOrNull { get; }

        ICreatedInfo GetOrCreateInstance(RegistrationContext registrationContext);
        
        DependencyData BuildDependency(RegistrationContext registrationContext, BlockPriority requiredPriority);

        DependencyData BuildTaggableDependency(RegistrationContext registrationContext, BlockPriority requiredPriority);
    }
}
