using System.ComponentModel;
using Eldeza.DeliveryGuards.Generation;
using Eldeza.DeliveryGuards.Markers;

namespace Eldeza.DeliveryGuards.Analysis
{
    /// <summary>
    /// Describes an installed Eldeza Core API that a delivery guard requires but does not provide.
    /// </summary>
    [Localizable(false)]
    internal sealed class UnmetApiGuardRequirement
    {
        /// <summary>
        /// Instances come only from the factories below, so every Description begins with a
        /// lowercase noun phrase that is fitted into a larger message.
        /// </summary>
        private UnmetApiGuardRequirement(string description)
        {
            Description = description;
        }

        /// <summary>Names the requirement for diagnostic messages.</summary>
        public string Description { get; }

        /// <summary>A delivery markup type that does not resolve.</summary>
        public static UnmetApiGuardRequirement UnresolvableMarkup(QualifiedTypeName attribute)
        {
            return new UnmetApiGuardRequirement("the delivery markup type " + attribute.MetadataName);
        }

        /// <summary>A type that declares types provider reflection queries and does not resolve.</summary>
        public static UnmetApiGuardRequirement MissingQueryDeclaringType(QualifiedTypeName declaringType)
        {
            return new UnmetApiGuardRequirement("the type " + declaringType.MetadataName + ", which declares types provider reflection queries");
        }

        /// <summary>A types provider reflection query that is missing.</summary>
        public static UnmetApiGuardRequirement MissingQuery(TypesProviderReflectionQuery query)
        {
            // This uses Describe, which includes the declaring type, so that overloads sharing a
            // name stay distinct.
            return new UnmetApiGuardRequirement("the types provider reflection query " + query.Describe());
        }
    }
}
