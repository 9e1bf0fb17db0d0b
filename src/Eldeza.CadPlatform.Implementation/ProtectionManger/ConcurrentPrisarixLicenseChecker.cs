/*
 * Registers the product with the CAD protection manager when the application starts and publishes
 * the resulting license state. OnInitialize hands the extended environment to
 * InitializeRegistration. That method builds three license features (product, BIM and corporate)
 * from the injected protection information and derives a build number from the product version. It
 * then asks the protection manager to initialize the license, checks that c3d.dll is loaded, and
 * passes the combined LicenseStatus to the status setter. OnDeinitialize does nothing.
 */
#nullable disable
#region Предупреждения компилятора
#pragma warning disable CS0108
#endregion
using System;
using Eldeza.License;
using Prisarix.CadInterop;
using Eldeza.CadPlatform.Fixtures;
using Eldeza.CadPlatform.ApplicationLifetimeReactors;
using Prisarix.Common.Guard;
using IApplicationInformation = Eldeza.Application.IApplicationInformation;
using IProductProtectionInformation = Eldeza.Licensing.IProductProtectionInformation;
using CadLicenseFeature = Prisarix.CadInterop.Services.LicenseFeature;
using CadApplicationInformation = Prisarix.CadInterop.Services.ApplicationInformation;
using Eldeza.Licensing;

#nullable disable
namespace Eldeza.CadPlatform.Implementation.ProtectionManger
{
	[ApplicationLifetimeReactorAttribute]
	public sealed class ConcurrentPrisarixLicenseChecker : IConcurrentApplicationLifetimeReactor, Eldeza.Core.Container.IRequire<IEvviVelFixture>
	{
		private readonly IProductProtectionInformation _productProtectionInformation;
		private readonly IBimProtectionInformation _bimProtectionInformation;
		private readonly ICorpProtectionInformation _corpProtectionInformation;
		private readonly IApplicationInformation _applicationInformation;
		private readonly IConcurrentLicenseStatusSetter _licenseStatusSetter;

		public ConcurrentPrisarixLicenseChecker(
			IProductProtectionInformation productProtectionInformation,
			IBimProtectionInformation bimProtectionInformation,
			ICorpProtectionInformation corpProtectionInformation,
			IApplicationInformation applicationInformation,
			IConcurrentLicenseStatusSetter licenseStatusSetter)
		{
			Guard.ThrowIf.Argument.IsNull(productProtectionInformation, nameof(productProtectionInformation));
			Guard.ThrowIf.Argument.IsNull(bimProtectionInformation, nameof(bimProtectionInformation));
			Guard.ThrowIf.Argument.IsNull(corpProtectionInformation, nameof(corpProtectionInformation));
			Guard.ThrowIf.Argument.IsNull(applicationInformation, nameof(applicationInformation));
			Guard.ThrowIf.Argument.IsNull(licenseStatusSetter, nameof(licenseStatusSetter));
			_productProtectionInformation = productProtectionInformation;
			_bimProtectionInformation = bimProtectionInformation;
			_applicationInformation = applicationInformation;
			_licenseStatusSetter = licenseStatusSetter;
			_corpProtectionInformation = corpProtectionInformation;
		}

		public void OnInitialize(CadEnvironment environment, ExtendedCadEnvironment extendedCadEnvironment)
			=> InitializeRegistration(extendedCadEnvironment);


		public void OnDeinitialize(ExtendedCadEnvironment extendedCadEnvironment) { }

		private void InitializeRegistration(ExtendedCadEnvironment extendedCadEnvironment)
		{
			// Each feature pairs a feature name with a version name. InitializeLicense receives
			// them in product, BIM, corporate order, which differs from the order they are built
			// in here.
			var licenseFeature = new CadLicenseFeature(_productProtectionInformation.FeatureName, _productProtectionInformation.VersionName);
			var corpLicenseFeature = new CadLicenseFeature(_corpProtectionInformation.FeatureName, _corpProtectionInformation.VersionName);
			var bimLicenseFeature = new CadLicenseFeature(_bimProtectionInformation.FeatureName, _bimProtectionInformation.VersionName);

			// The build number comes from the product version. When "-rev" occurs at index 1 or
			// later, the string is cut to the characters before the one that precedes "-rev";
			// otherwise the whole version is parsed. If System.Version parses the result, its
			// Build component is used: "1.2.3" gives "3", while a two-part "1.2" parses with Build
			// -1 and gives "-1". If parsing fails, BranchVersion is used instead.
			var rev = _applicationInformation.ProductVersion.IndexOf("-rev", StringComparison.Ordinal);
			var buildVersion = System.Version.TryParse(
					rev >= 1 ? _applicationInformation.ProductVersion.Substring(0, rev - 1) : _applicationInformation.ProductVersion,
					out var version)
				? version.Build.ToString()
				: _applicationInformation.BranchVersion;

			var cadApplicationInformation = new CadApplicationInformation(
				_applicationInformation.ProductName,
				_applicationInformation.ProductVersion,
				_productProtectionInformation.Icon,
				buildVersion);

			// Starts as AllRight and is replaced by InvalidLicense only when InitializeLicense
			// returns false.
			var licenseStatus = LicenseStatus.AllRight;
			if (!extendedCadEnvironment.ProtectionManager.InitializeLicense(cadApplicationInformation, licenseFeature, bimLicenseFeature,
					corpLicenseFeature))
			{
				licenseStatus = LicenseStatus.InvalidLicense;
			}

			// The module flag is ORed in rather than assigned, so a failed license and a missing
			// module can both be reported in the one value handed to the setter.
			if (!ModuleChecker.CheckModuleLoaded("c3d.dll"))
			{
				licenseStatus |= LicenseStatus.InvalidNanoEnvironment;
			}

			_licenseStatusSetter.SetLicenseStatus(licenseStatus);
		}
	}
}
