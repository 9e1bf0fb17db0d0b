/*
 * Converts a FilePath to a DtoFilePath that holds its full path as text and its extensions through
 * a DtoEnumConverter, and rebuilds the FilePath from those two fields.
 */
using Eldeza.CommonValueObjects;

namespace Eldeza.ModelsRepository.DataProvider.TypesConverters
{
	internal sealed class FilePathConverter : DtoConverter<FilePath,DtoFilePath>
	{
		public override DtoFilePath ToDto(FilePath objInstance)
		{
			Guard.ThrowIf.Argument.IsNull(objInstance, nameof(objInstance));
			return new DtoFilePath(objInstance.FullPath, _extensionsConverter.ToDto(objInstance.Extensions));
		}

		public override FilePath FromDto(DtoFilePath dtoObject)
		{
			Guard.ThrowIf.Argument.IsNull(dtoObject, nameof(dtoObject));
			return new FilePath(dtoObject.Path, _extensionsConverter.FromDto(dtoObject.Extensions));
		}

		/// <summary>
		/// One enum converter per instance, shared by both directions.
		/// </summary>
		private readonly DtoEnumConverter<FileExtensions> _extensionsConverter = new DtoEnumConverter<FileExtensions>();
	}
}
