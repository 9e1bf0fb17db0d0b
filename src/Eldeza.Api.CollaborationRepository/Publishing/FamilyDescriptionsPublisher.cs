/*
 * Resolves each family description of the exchange model to a repository family description. An
 * existing family is reused when its FacadeId equals the exchange description's id. Otherwise a
 * new import-only custom family is created with the described properties. The result is keyed by
 * FamilyFacadeId. A family whose property types are missing from the type definition schema is
 * reported and left out of the result. The calling products stage stops on that logged error.
 */
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.ReadOnly.Dictionary;
using Prisarix.Common.CodeConventions.Attributes;
using Eldeza.Api.CollaborationRepository.Mapping;
using Eldeza.Api.CollaborationRepository.Resources;
using Eldeza.Api.Model.Output;
using Eldeza.CommonValueObjects;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;
using Prisarix.Common.Guard;
using System.Collections.Generic;
using System.Linq;
using Eldeza.Api.Model;

namespace Eldeza.Api.CollaborationRepository.Publishing
{
	[SingleInstance(typeof(IFamilyDescriptionsPublisher))]
	internal sealed class FamilyDescriptionsPublisher : IFamilyDescriptionsPublisher
	{
		/// <summary>
		/// Maps an exchange property's runtime type to a repository type definition.
		/// </summary>
		private readonly IConcurrentTypeDefinitionSchema _concurrentTypeDefinitionSchema;

		public FamilyDescriptionsPublisher(IConcurrentTypeDefinitionSchema concurrentTypeDefinitionSchema)
		{
			Guard.ThrowIf.Argument.IsNull(concurrentTypeDefinitionSchema);
			_concurrentTypeDefinitionSchema = concurrentTypeDefinitionSchema;
		}
		
		public ConstantDictionary<FamilyFacadeId, IFamilyDescription> Publish(
			RepositoryWriteAccess access,
			ExchangeModelStructure modelStructure,
			OperationDiagnosticLog operationDiagnosticLog)
		{
			Guard.ThrowIf.Argument.IsNull(modelStructure);
			Guard.ThrowIf.Argument.IsNull(operationDiagnosticLog);

			// Keys come from each exchange description's Id converted with ToGuid, so they can be
			// compared with repository FacadeIds.
			var parsedFamilyDescriptions = modelStructure.FamilyDescriptions
				.AsEnumerable()
				.ToConstantDictionary(familyDescription => new FamilyFacadeId(familyDescription.Id.ToGuid()));
			// The exchange family count bounds the result size, since every entry is either reused
			// or created for one exchange family.
			var builder = ConstantDictionary.CreateBuilder<FamilyFacadeId, IFamilyDescription>(parsedFamilyDescriptions.Count);
			// Only repository families whose FacadeId occurs in the exchange model are taken over.
			foreach (var repoFamilyDescription in access.ReadAccess.FamilyDescriptions)
			{
				if (parsedFamilyDescriptions.ContainsKey(repoFamilyDescription.FacadeId))
				{
					builder[repoFamilyDescription.FacadeId] = repoFamilyDescription;
				}
			}
			foreach (var (customFamilyId, customFamilyDescription) in parsedFamilyDescriptions)
			{
				// An existing repository family wins, and its exchange definition is not applied.
				// Example: the model has A and B and the repository already holds A, so A is
				// reused and only B is created.
				if (builder.ContainsKey(customFamilyId)) continue;

				var customFamily = CreateFamilyDescription(access, customFamilyId, customFamilyDescription, operationDiagnosticLog);
				// A null result means an unknown property type, already reported; that family is
				// skipped.
				if (customFamily is not null)
				{
					builder.Add(customFamilyId, customFamily);
				}
			}
			return builder.MoveToConstant();
		}

		private IFamilyDescription CreateFamilyDescription(RepositoryWriteAccess access, FamilyFacadeId familyFacadeId, IExchangeFamilyDescription exchangeFamilyDescription, OperationDiagnosticLog operationDiagnosticLog)
		{
			// The new family is marked ImportOnly and gets its FacadeId before any property is
			// added.
			var customFamily = access.NewCustomFamilyDescription(exchangeFamilyDescription.Name, CustomOptionType.ImportOnly);
			customFamily.FacadeId = familyFacadeId;
			foreach (var propertyDescription in exchangeFamilyDescription.PropertyDescriptions.Values)
			{
				// The property's type definition id and its Id, wrapped as DataValueFieldId,
				// define the new property.
				if (_concurrentTypeDefinitionSchema.TryGetTypeDefinition(propertyDescription.PropertyType, out var typeDefinition))
				{
					var property = customFamily
						.AddPropertyDescription(
							new DataValueFieldId(propertyDescription.Id),
							typeDefinition.TypeDefinitionId,
							propertyDescription.Name);
					property.Clarification = propertyDescription.Clarification;
					property.CategoryName = propertyDescription.CategoryName;

					// Only custom-enum properties get a valid-value range, with each raw value
					// wrapped in CustomEnumValue.
					if (propertyDescription.PropertyType == typeof(CustomEnumValue))
					{
						property.RangeValidValues = propertyDescription
							.RangeValidValues
							.Select(v => new CustomEnumValue(v))
							.ToList();
					}
				}
				else
				{
					// The first unknown type ends the whole family, and its remaining properties
					// are not examined.
					operationDiagnosticLog.Report(Resources.Diagnostics.UnknownPropertyType(propertyDescription.PropertyType, propertyDescription.Name, exchangeFamilyDescription.Name));
					return null;
				}
			}
			return customFamily.AsReadOnly();
		}
	}
}
