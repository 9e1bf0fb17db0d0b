/*
 * Gives the licensing interface a constant feature name and a version name derived from the major
 * version; only the feature literal differs from the other two implementations.
 */
using System;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Licensing;
using Eldeza.ProjectStudio.GlobalVars;

namespace Eldeza.CommonAddIn;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class NanoCorpProtectionInformation : INanoCorpProtectionInformation
{
	#region INanoCorpProtectionInformation implementation

	public String FeatureName => "NanoCorp 271751873459207111044148878732189050936843962701547 19";

	/// <summary>
	/// Evaluated on each read, appending ".0" to the major version.
	/// </summary>
	public String VersionName => EvvivelVars.VentMajorVersion + ".0";

	#endregion INanoCorpProtectionInformation implementation
}
