/*
 * Definitions provider bound to IFC 4, passing that version and the shared standard definitions
 * schema to the common base, created per request.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataProvider;
using IfcVersion = Eldeza.ModelsRepository.DataProvider.IfcVersion;

namespace Eldeza.IfcMapping.StandardDefinitions;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class	Ifc4DefinitionsProvider : VersionSpecificIfcDefinitionsProvider
{
	public	Ifc4DefinitionsProvider (IConcurrentIfcStandardDefinitionsSchema standardDefinitionsSchema)
		:	base(IfcVersion.Ifc4, standardDefinitionsSchema)
	{
		Guard.ThrowIf.Argument.IsNull(standardDefinitionsSchema);
	}
}
