#nullable enable

using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.InternationalSystemOfUnits.Access;

namespace Eldeza.CadViewDocuments
{
	/// <summary>
	/// A helper class for converting source document scale to target viewport scale.
	/// </summary>
	public static class ClipContentScale
	{
		/// <summary>
		/// Converts source document scale to target viewport scale.
		/// </summary>
		/// <param name="sourceDocumentScale">The scale of the source document.</param>
		public static PositiveScalar FromDocumentScale(PositiveScalar sourceDocumentScale)
		{
			// The content scale is the reciprocal of the document scale; a scale of 100 gives
			// 0.01.
			if (ValueObjectsAccess.PositiveScalar.TryCreate(1 / (double)sourceDocumentScale, out PositiveScalar result) == false)
			{
				// If the reciprocal cannot form a valid PositiveScalar, the smallest allowed value
				// is returned instead of throwing.
				return PositiveScalar.MinValue;
			}
			return result;
		}
	}
}
