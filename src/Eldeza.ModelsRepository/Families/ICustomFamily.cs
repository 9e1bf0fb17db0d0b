/*
 * Splits a custom family into two forms. The writable form is initialized with a read-only custom
 * description through the generic family interface. The read-only form exposes that description,
 * and AsReadOnly converts from the writable form to it.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.Functional;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.EvaluableFields;
using Eldeza.ModelsRepository.DataProvider.Fields;
using Eldeza.ModelsRepository.Objects;
using Eldeza.ModelsRepository.ObjectsProperties;
using Prisarix.Collections.WriteProtected.ReadOnly.Set;

namespace Eldeza.ModelsRepository.Families;

public interface ICustomFamily : IFamily<IReadOnlyCustomFamilyDescription>
{
	IReadOnlyCustomFamily AsReadOnly();
}

public interface IReadOnlyCustomFamily : IReadOnlyFamily
{
	IReadOnlyCustomFamilyDescription FamilyDescription { get; }
}
