using Eldeza.CadExportToDwg.Commands.SubEntityTraits;
using Eldeza.CadViewEntities;
using Prisarix.CadInterop.Objects.Primitives;

namespace Eldeza.CadExportToDwg.Commands.WorldDraw
{
	internal interface IExportToDwgGiWorldGeometry : IGiWorldGeometry
	{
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
