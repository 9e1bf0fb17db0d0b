using System.ComponentModel;

namespace Eldeza.DeliveryGuards.Markers
{
    /// <summary>
    /// The delivery marker surface: marker attributes are addressed by usage name within the
    /// code-conventions attributes namespace.
    /// </summary>
    [Localizable(false)]
    internal static class DeliveryMarkup
    {
        private const string Namespace = "Prisarix.Common.CodeConventions.Attributes";

        private const string AttributeSuffix = "Attribute";

        /// <summary>
        /// Example: "AssemblySet" becomes AssemblySetAttribute in the attributes namespace.
        /// </summary>
        public static QualifiedTypeName AttributeName(string usageName)
            => new(Namespace, usageName + AttributeSuffix);
    }
}
