using Prisarix.Common.Guard;
using System;

namespace Eldeza.CommonValueObjects
{
    /// <summary>
    /// Contains access functions for global unique IDs represented by <see cref = "IfcGuid" />.
    /// </summary>
    public static class IfcGuidAccess
    {
        /// <summary>
        /// Gets value of given <see ref="IfcGuid">IfcGuid</see> as <see cref="System.Guid">System.Guid</see>.
        /// </summary>
        /// <param name="ifcGuid"><see cref="IfcGuid">Ifcguid</see> to get the <see cref="System.Guid">System.Guid</see> value of.</param>
        /// <returns>Returns the <see cref="IfcGuid">IfcGuid</see> value as <see cref="System.Guid">System.Guid</see>.</returns>
        public static Guid ValueAsGuid(in IfcGuid ifcGuid) => ifcGuid.Value;

        /// <summary>
        /// Creates an instance of type <see cref="IfcGuid">IfcGuid</see> value from given <see cref="System.Guid">System.Guid</see>.
        /// </summary>
        /// <param name="guid"><see cref="System.Guid">System.Guid</see> to create an instance of <see cref="IfcGuid">IfcGuid</see> from.</param>
        /// <returns>Returns an instance of <see cref="IfcGuid">IfcGuid</see> value from given <see cref="System.Guid">System.Guid</see>.</returns>
        public static IfcGuid CreateFromGuid(in Guid guid) => new IfcGuid(guid);

        /// <summary>
        /// Gets value of given <see ref="IfcGuid">IfcGuid</see> as base64 encoded global unique ID.
        /// </summary>
        /// <param name="ifcGuid"><see cref="IfcGuid">Ifcguid</see> to get the base64 value of.</param>
        /// <returns>Returns the <see cref="IfcGuid">IfcGuid</see> value as base 64 encoded string.</returns>
        /// <example>OzK0y9C1j5hgTPHBM$tpfL<c>ValueAsBase64String(guid);</c></example>
        public static String ValueAsBase64String(in IfcGuid ifcGuid) => Base64GuidConverter.ConvertFromIfcGuid(ifcGuid);

        /// <summary>
        /// Tries to create an instance of type <see cref="IfcGuid">IfcGuid</see> value from given base 64 encoded global unique ID.
        /// </summary>
        /// <param name="base64String">Base64 encoded global unique ID to create an instance of <see cref="IfcGuid">IfcGuid</see> from.</param>
        /// <param name="ifcGuid">Returns the <see cref="IfcGuid">IfcGuid</see> value if conversion was successfull. Returns Guid.Empty in the case of failure.</param>
        /// <returns>True in the case of successful conversion, false otherwise.</returns>
        public static Boolean TryCreateFromBase64String(String base64String, out IfcGuid ifcGuid)
        {
            // Null throws here, while a wrong length or an invalid char only returns false.
            Guard.ThrowIf.Argument.IsNull(base64String, nameof(base64String));

            // Case matters: 'a' and 'A' decode to different values, so the input must not be
            // case-normalized.
            return Base64GuidConverter.TryConvertToIfcGuid(base64String, out ifcGuid);
        }
    }
}
