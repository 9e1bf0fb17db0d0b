/*
 * Declares FilePath from Eldeza.CommonValueObjects as a field type with a FilePathConverter, a
 * fixed GUID identifier and custom-family use allowed; CreateField gives a fresh field on each
 * call.
 */
using System;
using Eldeza.CommonValueObjects;
using Eldeza.ModelsRepository.DataProvider.Fields;
using Eldeza.ModelsRepository.DataProvider.Resources;
using Eldeza.ModelsRepository.DataProvider.TypesConverters;

namespace Eldeza.ModelsRepository.DataProvider.TypeDefinitions
{
	[TypeDefinition]
	internal sealed class FilePathTypeDefinition : ITypeDefinition
	{
		private static readonly Guid typeDefinitionIdGuid = new Guid("0192A46F-A34B-4845-B483-4D1EEF19FFC4");

		public Type ValueType => typeof(FilePath);
		public string LocalizedName { get; } = Strings.FilePath;

		public IDtoConverter DtoConverter { get; } = new FilePathConverter();

		public TypeDefinitionId TypeDefinitionId { get; } = new TypeDefinitionId(typeDefinitionIdGuid);

		public bool CanUseInCustomFamilies => true;

		/// <summary>
		/// Each new field begins with FilePath.Empty as its value.
		/// </summary>
		public IDataField CreateField() => new DataField<FilePath>(FilePath.Empty);
	}
}
