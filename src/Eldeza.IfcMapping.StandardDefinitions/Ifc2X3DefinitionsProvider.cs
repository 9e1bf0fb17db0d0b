/*
 * Definitions provider bound to IFC 2x3, passing that version and the shared standard definitions
 * schema to the common base, created per request.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataProvider;
using IfcVersion = Eldeza.ModelsRepository.DataProvider.IfcVersion;

namespace Eldeza.IfcMapping.StandardDefinitions;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class	Ifc2X3DefinitionsProvider : VersionSpecificIfcDefinitionsProvider
{
	public	Ifc2X3DefinitionsProvider (IConcurrentIfcStandardDefinitionsSchema standardDefinitionsSchema)
		:	base(IfcVersion.Ifc2x3, standardDefinitionsSchema)
	{
		Guard.ThrowIf.Argument.IsNull(standardDefinitionsSchema);
	}
}
