/*
 * Declares GraphicSymbolPath as a field type with its own DTO converter, a fixed identifier and
 * permission for custom families; blank fields carry a path built from an empty string.
 */
using System;
using Eldeza.CommonValueObjects;
using Eldeza.ModelsRepository.DataProvider.Fields;
using Eldeza.ModelsRepository.DataProvider.Resources;
using Eldeza.ModelsRepository.DataProvider.TypesConverters;

namespace Eldeza.ModelsRepository.DataProvider.TypeDefinitions
{
	[TypeDefinition]
	internal sealed class GraphicSymbolPathTypeDefinition : ITypeDefinition
	{
		private static readonly Guid typeDefinitionIdGuid = new Guid("298567C7-B6A8-4020-9D62-E5D695223587");

		public Type ValueType => typeof(GraphicSymbolPath);
		public string LocalizedName { get; } = Strings.GraphicSymbolPath;

		public IDtoConverter DtoConverter { get; } = new DtoGraphicSymbolPathConverter();

		public TypeDefinitionId TypeDefinitionId { get; } = new TypeDefinitionId(typeDefinitionIdGuid);

		public bool CanUseInCustomFamilies => true;

		/// <summary>
		/// A new GraphicSymbolPath is constructed on each call rather than shared between fields.
		/// </summary>
		public IDataField CreateField() => new DataField<GraphicSymbolPath>(new GraphicSymbolPath(string.Empty));
	}
}
