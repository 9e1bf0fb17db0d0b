/*
 * Declares the world geometry interface used for DWG export. It keeps the base world geometry
 * members and adds the readable traits object and a call that places a reference to a block table
 * record, identified only by its id.
 */
using IGiWorldDraw = Eldeza.CadViewEntities.IGiWorldDraw;
using IGiWorldGeometry = Eldeza.CadViewEntities.IGiWorldGeometry;
using IGiGeometry = Eldeza.CadViewEntities.IGiGeometry;
using IGiSubEntityTraits = Eldeza.CadViewEntities.IGiSubEntityTraits;
using GiSubEntityTraitsCookie = Eldeza.CadViewEntities.GiSubEntityTraitsCookie;
using MTextData = Eldeza.CadViewEntities.MTextData;
using GraphicController = Eldeza.CadViewEntities.GraphicController;
using Eldeza.CadExportToDwg.Commands.SubEntityTraits;
using Eldeza.CadViewEntities;
using Prisarix.CadInterop.Objects.Primitives;

namespace Eldeza.CadExportToDwg.Commands.WorldDraw
{
	internal interface IExportToDwgGiWorldGeometry : IGiWorldGeometry
	{
		/// <summary>
		/// Callers read the current trait values back through the getters on this object.
		/// </summary>
		IGiSubEntityTraitsForExport GiSubEntityTraitsForExport
		{
			get;
		}

		/// <summary>
		/// Adds a reference to the given block table record.
		/// </summary>
		void AddBlockReference(ObjectId blockTableRecordId);
	}
}
