/*
 * Records the mapping profile and the two export modes last chosen for IFC export.
 */
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.IfcMapping;
using Prisarix.Common.Guard;

namespace Eldeza.ImportToProject.Visualization.UserData
{
	internal sealed class IfcExportProfileUserData
	{
		public ProductId? MappingProfileId { get; set; }
		public IfcElementsExportMode? ElementsExportMode { get; set; }
		public IfcPropertiesExportMode? PropertiesExportMode { get; set; }

		/// <summary>
		/// An empty profile id sets all three properties to null, so the modes are kept only
		/// together with a real profile.
		/// </summary>
		public static IfcExportProfileUserData Create(ProductId mappingProfileId, IfcElementsExportMode elementsExportMode, IfcPropertiesExportMode propertiesExportMode)
		{
			return new IfcExportProfileUserData
				   {
					   MappingProfileId = mappingProfileId.IsEmpty() ? null : mappingProfileId,
					   ElementsExportMode = mappingProfileId.IsEmpty() ? null : elementsExportMode,
					   PropertiesExportMode = mappingProfileId.IsEmpty() ? null : propertiesExportMode,
				   };
		}
	}
}
