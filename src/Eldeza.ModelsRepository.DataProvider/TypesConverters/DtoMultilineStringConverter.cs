/*
 * Stores a MultilineString as its raw string Value and wraps the string again on read. Line breaks
 * are passed through as they are, without escaping.
 */
using Eldeza.CommonValueObjects;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.Guard;

#pragma warning disable 1591

namespace Eldeza.ModelsRepository.DataProvider.TypesConverters;

/// <inheritdoc />
[IsImplementationOf(typeof(IDtoConverter<,>))]
internal sealed class DtoMultilineStringConverter : DtoConverter<MultilineString, string>
{
	/// <inheritdoc />
	public override string ToDto(MultilineString objInstance)
	{
		ThrowIf.Argument.IsNull(objInstance);
		return objInstance.Value;
	}

	/// <inheritdoc />
	public override MultilineString FromDto(string dtoObject)
	{
		// A null string is stopped here, so an empty string is the smallest text that can come
		// back.
		ThrowIf.Argument.IsNull(dtoObject);
		return new MultilineString(dtoObject);
	}
}
