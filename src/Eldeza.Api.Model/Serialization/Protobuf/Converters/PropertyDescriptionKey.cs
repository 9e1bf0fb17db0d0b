/*
 * Value-equality key pairing a family Guid with a property id.
 */
using Prisarix.Common.CodeConventions.Attributes;

namespace Eldeza.Api.Model.Serialization.Protobuf.Converters;

[NamingScheme(NamingScheme.PascalCase)]
internal readonly record struct PropertyDescriptionKey(Guid FamilyId, string PropertyId);
