/*
 * Gathers six kinds of filter change into one read-only result: replaced family filters, replaced
 * property filters, placed family filters, and three lists of removed filter ids. Code in the same
 * assembly creates a Builder, calls its Add methods in any order, then calls Build. Build turns
 * each list builder into a ConstantList and passes all six to the private constructor. Readers can
 * only get the six lists or check IsEmpty.
 */
using Eldeza.ModelsRepository.DataProvider;

using Prisarix.Collections.WriteProtected.Constant.List;

#nullable enable annotations

namespace Eldeza.Constructions.OldLevelsConversion.Filters;

	public sealed class OldBuildingAndLevelFiltersRewriting {
		/// <summary>
		/// The Builder is the only code shown that creates an instance, because the outer
		/// constructor is private and only nested code can reach it.
		/// </summary>
		internal sealed class Builder {
			internal void AddReplacedFamilyFilter ( ReplacedFamilyFilter replacedFamilyFilter ) {
				_replacedFamilyFilters.Add ( replacedFamilyFilter );
			}
			internal void AddReplacedPropertyFilter ( ReplacedProperty replacedPropertyFilter ) {
				_replacedPropertyFilters.Add ( replacedPropertyFilter );
			}
			internal void AddPlacedFamilyFilter ( PlacedFamilyFilter placedFamilyFilter ) {
				_placedFamilyFilters.Add ( placedFamilyFilter );
			}
			internal void AddRemovedFamilyFilter ( FamilyId familyFilterId ) {
				_removedFamilyFilters.Add ( familyFilterId );
			}
			internal void AddRemovedPropertyFilter ( FamilyId propertyFilterId ) {
				_removedPropertyFilters.Add ( propertyFilterId );
			}
			internal void AddRemovedReferencedObjectFilter ( FamilyId referencedObjectFilterId ) {
				_removedReferencedObjectFilters.Add ( referencedObjectFilterId );
			}
			/// <summary>
			/// Each of the six builders is converted with MoveToConstant, and the results are
			/// passed to the constructor in the same order as its parameters.
			/// </summary>
			internal OldBuildingAndLevelFiltersRewriting Build ( ) {
				return
					new OldBuildingAndLevelFiltersRewriting
						(
							_replacedFamilyFilters.MoveToConstant ( ),
							_replacedPropertyFilters.MoveToConstant ( ),
							_placedFamilyFilters.MoveToConstant ( ),
							_removedFamilyFilters.MoveToConstant ( ),
							_removedPropertyFilters.MoveToConstant ( ),
							_removedReferencedObjectFilters.MoveToConstant ( )
						);
			}
			/// <summary>
			/// Every builder starts with capacity 0, so no space is set aside for a kind of change
			/// until its Add method is first called.
			/// </summary>
			private ConstantList < ReplacedFamilyFilter >.Builder _replacedFamilyFilters = ConstantList.CreateBuilder < ReplacedFamilyFilter > ( 0 );
			private ConstantList < ReplacedProperty >.Builder _replacedPropertyFilters = ConstantList.CreateBuilder < ReplacedProperty > ( 0 );
			private ConstantList < PlacedFamilyFilter >.Builder _placedFamilyFilters = ConstantList.CreateBuilder < PlacedFamilyFilter > ( 0 );
			private ConstantList < FamilyId >.Builder _removedFamilyFilters = ConstantList.CreateBuilder < FamilyId > ( 0 );
			private ConstantList < FamilyId >.Builder _removedPropertyFilters = ConstantList.CreateBuilder < FamilyId > ( 0 );
			private ConstantList < FamilyId >.Builder _removedReferencedObjectFilters = ConstantList.CreateBuilder < FamilyId > ( 0 );
		}
		/// <summary>
		/// Links a placed filter Id to the instance filter that holds it, with its place in the
		/// hierarchy and its serial number inside that instance filter.
		/// </summary>
		public readonly record struct PlacedFamilyFilter ( FamilyId Id, FamilyId InstanceFilterId, FamilyLocationInHierarchy Location, int SerialNumberInInstanceFilter );
		/// <summary>
		/// Keeps both the old and the new facade id for the same filter Id.
		/// </summary>
		public readonly record struct ReplacedFamilyFilter ( FamilyId Id, FamilyFacadeId OldFacadeId, FamilyFacadeId FacadeId );
		public readonly record struct ReplacedProperty ( FamilyId Id, DataValueFieldId PropertyId );
		private OldBuildingAndLevelFiltersRewriting ( ConstantList < ReplacedFamilyFilter > replacedFamilyFilters, ConstantList < ReplacedProperty > replacedPropertyFilters, ConstantList < PlacedFamilyFilter > placedFamilyFilters, ConstantList < FamilyId > removedFamilyFilters, ConstantList < FamilyId > removedPropertyFilters, ConstantList < FamilyId > removedReferencedObjectFilters ) {
			ReplacedFamilyFilters = replacedFamilyFilters;
			ReplacedPropertyFilters = replacedPropertyFilters;
			PlacedFamilyFilters = placedFamilyFilters;
			RemovedFamilyFilters = removedFamilyFilters;
			RemovedPropertyFilters = removedPropertyFilters;
			RemovedReferencedObjectFilters = removedReferencedObjectFilters;
		}
		public ConstantList < ReplacedFamilyFilter > ReplacedFamilyFilters { get; }
		public ConstantList < ReplacedProperty > ReplacedPropertyFilters { get; }
		public ConstantList < PlacedFamilyFilter > PlacedFamilyFilters { get; }
		public ConstantList < FamilyId > RemovedFamilyFilters { get; }
		public ConstantList < FamilyId > RemovedPropertyFilters { get; }
		public ConstantList < FamilyId > RemovedReferencedObjectFilters { get; }
		/// <summary>
		/// Returns true only when all six lists are empty, so a single removed referenced object
		/// filter is enough to make it false.
		/// </summary>
		public bool IsEmpty => ReplacedFamilyFilters.IsEmpty && ReplacedPropertyFilters.IsEmpty && PlacedFamilyFilters.IsEmpty && RemovedFamilyFilters.IsEmpty && RemovedPropertyFilters.IsEmpty && RemovedReferencedObjectFilters.IsEmpty;
	}
