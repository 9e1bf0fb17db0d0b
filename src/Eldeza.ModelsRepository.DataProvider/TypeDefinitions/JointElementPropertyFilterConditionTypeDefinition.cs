/*
 * Defines JointElementPropertyFilterCondition as a field type excluded from custom families;
 * unlike the attributed definitions, the caller supplies its DTO converter through the constructor
 * instead of it being created here.
 */
using System;
using Eldeza.ModelsRepository.DataProvider.Fields;
using Eldeza.ModelsRepository.DataProvider.Resources;
using Eldeza.ModelsRepository.DataProvider.TypesConverters;

namespace Eldeza.ModelsRepository.DataProvider.TypeDefinitions
{
	internal sealed class JointElementPropertyFilterConditionTypeDefinition : ITypeDefinition
	{
		private static readonly Guid typeDefinitionIdGuid = new Guid("{CF9CFAC0-284E-49D0-90F0-8BE176923599}");

		public string LocalizedName { get; } = Strings.JointElementPropertyFilterCondition;

		public Type ValueType => typeof(JointElementPropertyFilterCondition);

		public IDtoConverter DtoConverter { get; }

		public TypeDefinitionId TypeDefinitionId { get; } = new (typeDefinitionIdGuid);

		public bool CanUseInCustomFamilies => false;

		/// <summary>
		/// Shared empty condition: an empty joint element reference with
		/// ComparisonOperator.NotSpecified, handed to every field from CreateField.
		/// </summary>
		private static readonly JointElementPropertyFilterCondition Empty = new(JointElementReferenceValue.Empty, ComparisonOperator.NotSpecified);

		public JointElementPropertyFilterConditionTypeDefinition(IDtoConverter converter)
		{
			// The converter is checked before it is stored, because DtoConverter has no other
			// source.
			Guard.ThrowIf.Argument.IsNull(converter);
			DtoConverter = converter;
		}

		public IDataField CreateField() => new DataField<JointElementPropertyFilterCondition>(Empty);
	}
}
