using System.ComponentModel;

namespace Eldeza.DeliveryGuards
{
    /// <summary>
    /// The container-machinery contracts the delivery machinery points at, addressed by metadata
    /// name rather than by compile-time type references.
    /// </summary>
    [Localizable(false)]
    internal static class EldezaCoreContainerMetadata
    {
        /// <summary>
        /// All contracts below share this namespace; each metadata name becomes
        /// "Eldeza.Core.Container." plus the type name.
        /// </summary>
        private const string Namespace = "Eldeza.Core.Container";

        public static readonly QualifiedTypeName TypesProvider = new(Namespace, "IEldezaTypesProvider");
        public static readonly QualifiedTypeName TypesProviderBase = new(Namespace, "EldezaTypesProviderBase");
        public static readonly QualifiedTypeName TypeEnumeration = new(Namespace, "TypeEnumeration");
        public static readonly QualifiedTypeName InstanceFactory = new(Namespace, "IAttributedInstanceFactory");
    }
}
