/*
 * Wraps the IFC version chosen for export so it can be stored as user data; Create always sets it.
 */
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ImportToProject.Visualization.UserData
{
	internal sealed class IfcExportVersionUserData
	{
		public IfcVersion? Version { get; set; }

		public static IfcExportVersionUserData Create(IfcVersion version)
		{
			return new IfcExportVersionUserData
				{
					Version = version
				};
		}
	}
}
