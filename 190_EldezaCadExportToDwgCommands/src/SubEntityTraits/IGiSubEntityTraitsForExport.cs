using Eldeza.CadViewEntities;
using Prisarix.CadInterop.Objects.Primitives;

namespace Eldeza.CadExportToDwg.Commands.SubEntityTraits
{
	/// <summary>
	/// Adds read access to the traits that are applied to exported entities.
	/// </summary>
	internal interface IGiSubEntityTraitsForExport : IGiSubEntityTraits
	{
		Color Color
		{
			get;
		}

		Transparency Transparency
		{
			get;
		}

		ObjectId LayerId
		{
			get;
		}

		ObjectId LineTypeId
		{
			get;
		}

		LineWeight LineWeight
		{
			get;
		}
	}
}
