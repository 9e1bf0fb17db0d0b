/*
 * Gives the licensing interface a constant feature name and a version name derived from the major
 * version, both computed anew on every property read.
 */
using System;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Licensing;
using Eldeza.ProjectStudio.GlobalVars;

namespace Eldeza.CommonAddIn;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class NcCorpProtectionInformation : INcCorpProtectionInformation
{
	#region INcCorpProtectionInformation implementation

	public String FeatureName => "NcCorp 263614994043874670779295355899063939237022910987651 19";

	/// <summary>
	/// Appends ".0" to the major version, so 24 gives "24.0".
	/// </summary>
	public String VersionName => EvvivelVars.VentMajorVersion + ".0";

	#endregion INcCorpProtectionInformation implementation
}
