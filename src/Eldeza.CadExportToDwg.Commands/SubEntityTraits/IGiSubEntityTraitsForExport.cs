/*
 * Declares an export-only traits interface that inherits IGiSubEntityTraits unchanged and adds
 * five read-only properties, so export code can read back color, transparency, layer, line type
 * and line weight. The aliases above bind the Gi names to the Eldeza.CadViewEntities types.
 */
using IGiWorldDraw = Eldeza.CadViewEntities.IGiWorldDraw;
using IGiWorldGeometry = Eldeza.CadViewEntities.IGiWorldGeometry;
using IGiGeometry = Eldeza.CadViewEntities.IGiGeometry;
using IGiSubEntityTraits = Eldeza.CadViewEntities.IGiSubEntityTraits;
using GiSubEntityTraitsCookie = Eldeza.CadViewEntities.GiSubEntityTraitsCookie;
using MTextData = Eldeza.CadViewEntities.MTextData;
using GraphicController = Eldeza.CadViewEntities.GraphicController;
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

		/// <summary>
		/// Layer and line type are exposed as object ids, not as the layer or line type objects
		/// themselves.
		/// </summary>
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
