/*
 * Cache value for one drawable product instance: it holds cache entries for its placement, nested
 * instances, visibility per family, drawable families, grips and trace axes, plus optional entries
 * for the current system and velocity colour. The constructor null-checks each required entry or
 * list but accepts null for the two optional ones. Transformation reads through the placement
 * entry, and InnerCacheEntries flattens every held entry into one sequence.
 */
using System.Collections.Immutable;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Grips;
using Prisarix.Common.Guard;
using Prisarix.Common.Guard.Extensions;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.Extensions;

namespace Eldeza.ModelsRepository.DataCache; 

public sealed class ProductInstanceData : IProductInstanceData, IDrawableObjectData, IDataWithInnerEntries {
	/// <summary>
	/// Kept private; callers reach it only through Transformation and InnerCacheEntries.
	/// </summary>
	private readonly IDataCacheEntry<ISpaceGraphicModel> _spaceTransformation;

	public ProductInstanceData(IDataCacheEntry<ISpaceGraphicModel> spaceTransformation, IReadOnlyList<IDataCacheEntry<IProductInstanceData>> nestedInstancesData, IDataCacheEntry<IProductInstanceVisibilityData> visibilityByFamiliesData, IReadOnlyList<IDataCacheEntry<IDrawableFamilyData>> drawableFamiliesData, IReadOnlyList<IDataCacheEntry<GripGroup>> grips, IReadOnlyList<IDataCacheEntry<CenteredTraceAxis>> centeredTraceAxes, IDataCacheEntry<ICurrentSystemData>? currentSystem, IDataCacheEntry<IColorByVelocityData>? color) {
		Guard.ThrowIf.Argument.IsNull(spaceTransformation);
		Guard.ThrowIf.Argument.IsNull(grips);
		Guard.ThrowIf.Argument.IsNull(nestedInstancesData);
		Guard.ThrowIf.Argument.IsNull(visibilityByFamiliesData);
		Guard.ThrowIf.Argument.IsNull(drawableFamiliesData);
		Guard.ThrowIf.Argument.IsNull(centeredTraceAxes);
		this.NestedInstancesData = nestedInstancesData;
		this.VisibilityByFamiliesData = visibilityByFamiliesData;
		this.DrawableFamiliesData = drawableFamiliesData;
		this.Grips = grips;
		this._spaceTransformation = spaceTransformation;
		this.CenteredTraceAxes = centeredTraceAxes;
		this.CurrentSystem = currentSystem;
		this.ColorByVelocity = color;
	}

	public IDataCacheEntry<IProductInstanceVisibilityData> VisibilityByFamiliesData { get; }
	
	public IReadOnlyList<IDataCacheEntry<IDrawableFamilyData>> DrawableFamiliesData { get; }
	
	public IReadOnlyList<IDataCacheEntry<GripGroup>> Grips { get; }
	
	public IReadOnlyList<IDataCacheEntry<IProductInstanceData>> NestedInstancesData { get; }

	/// <summary>
	/// While the placement entry has no data, GetData yields null and the identity matrix is
	/// returned, so drawing code still gets a matrix.
	/// </summary>
	public TransformationMatrix Transformation => _spaceTransformation.GetData()?.Transformation ?? TransformationMatrix.Identity;
	
	public IReadOnlyList<IDataCacheEntry<CenteredTraceAxis>> CenteredTraceAxes { get; }
	
	public IDataCacheEntry<ICurrentSystemData>? CurrentSystem { get; }
	
	public IDataCacheEntry<IColorByVelocityData>? ColorByVelocity { get; }

	/// <summary>
	/// A new lazy sequence is built on each read, and nothing is stored between reads.
	/// </summary>
	public IEnumerable<IDataCacheEntry<object>> InnerCacheEntries {
		get {
			// Order: nested instances, visibility, transformation, drawable families, grips, trace
			// axes, then the system and colour entries if present.
			var result = NestedInstancesData.Cast<IDataCacheEntry<object>>()
				.Append(VisibilityByFamiliesData)
				.Append(_spaceTransformation)
				.Concat(DrawableFamiliesData)
				.Concat(Grips)
				.Concat(CenteredTraceAxes);

			// The optional entries are appended only when present, so no null element comes from
			// them.
			if (CurrentSystem != null) {
				result = result.Append(CurrentSystem);	
			}

			if (ColorByVelocity != null) {
				result = result.Append(ColorByVelocity);
			}
			
			return result;
		}
	}
}
