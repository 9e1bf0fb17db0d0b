using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.Constructions.OldLevelsConversion;

/// <summary>
/// Utility type that is capable of rewriting nested data field identifiers
/// based on a matching <see cref="OldBuildingAndLevelFieldReplacements"/>.
/// </summary>
public static class OldBuildingAndLevelNestedFieldIdRewriter
{
	/// <summary>
	/// Attempts to create an equivalent field identifier to a nested field referencing data tied to the old building and the old level families,
	/// based on its new replacements.
	/// </summary>
	/// <param name="fieldReplacements">
	/// The <see cref="OldBuildingAndLevelFieldReplacements"/> instance defining how to
	/// convert fields in the old building and the old level families.
	/// </param>
	/// <param name="nestedFieldId">The old <see cref="NestedFamilyFieldIdInHierarchy"/> that might need conversion.</param>
	/// <param name="startsAtLevel">
	/// <see langword="true"/> if <paramref name="nestedFieldId"/> starts in the level the building it refers to is in,
	/// <see langword="false"/> if it starts at the construction object.
	/// </param>
	/// <param name="rewrittenNestedFieldId">
	/// The new <see cref="NestedFamilyFieldIdInHierarchy"/>, or <see langword="null"/> if the old field
	/// <paramref name="nestedFieldId"/> could not be rewritten.
	/// </param>
	/// <param name="notRewritableField">
	/// The old field that was found in <paramref name="nestedFieldId"/> for which no replacement exists (and cannot be trivially constructed either).
	/// </param>
	/// <returns>
	/// <see langword="true"/> if <paramref name="nestedFieldId"/> could be rewritten without issues,
	/// or <see langword="false"/> if it references no old field or a field for which no replacement exists.
	/// </returns>
	/// <exception cref="ArgumentNullException"><paramref name="fieldReplacements"/> or <paramref name="nestedFieldId"/> is <see langword="null"/>.</exception>
	public static bool TryRewrite(OldBuildingAndLevelFieldReplacements fieldReplacements,
	                              NestedFamilyFieldIdInHierarchy nestedFieldId,
	                              bool startsAtLevel,
	                              [MaybeNullWhen(false)] out NestedFamilyFieldIdInHierarchy rewrittenNestedFieldId,
	                              out FamilyFieldIdInHierarchy? notRewritableField)
	{
		Guard.ThrowIf.Argument.IsNull(fieldReplacements);
		Guard.ThrowIf.Argument.IsNull(nestedFieldId);

		// Outputs are cleared first so every early return leaves them null unless set below.
		rewrittenNestedFieldId = null;
		notRewritableField = null;

		var originalFields = nestedFieldId.IdentifiersHierarchy;

		// An id with no old family returns false with both outputs null, so false does not always
		// mean a field was unrewritable; check notRewritableField.
		if (!TryFindFirstOldFieldIndex(fieldReplacements, originalFields, out int firstOldIndex)) {
			return false;
		}

		// Fields before the first old one need no change and are copied unchanged, so
		// firstOldIndex 2 keeps fields 0 and 1 as they are.
		var rewrittenFields = ListCopies.CopyFirst<FamilyFieldIdInHierarchy>(originalFields, firstOldIndex);

		// If the nested id starts at the level, we consider the first level building reference as a level reference, otherwise an object reference.
		var precedingBuildingReference = PrecedingBuildingReference.None;

		for (int i = firstOldIndex; i < originalFields.Count; i++) {
			var field = originalFields[i];

			if (fieldReplacements.IsCurrentBuildingReference(field.FacadeId, field.FieldId)) {
				// A current-building reference adds nothing itself; it only decides how the
				// following step's location is rewritten, so its mode carries into the next
				// iteration.
				precedingBuildingReference = RewriteBuildingReference(fieldReplacements, originalFields, i, startsAtLevel, rewrittenFields);
			}
			else {
				bool isLastStep = i == originalFields.Count - 1;

				if (!TryRewriteStep(fieldReplacements, field, isLastStep, precedingBuildingReference, out var rewrittenField)) {
					notRewritableField = field;
					return false;
				}

				rewrittenFields.Add(rewrittenField);

				// In the case of three nested building fields (e.g. level.object building.level building.value),
				// the interpretation is: 1st level field; 1st building field -> the second level field's building reference refers to the first and vice versa.
				precedingBuildingReference = PrecedingBuildingReference.None;
			}
		}

		rewrittenNestedFieldId = new NestedFamilyFieldIdInHierarchy(rewrittenFields.MoveToConstant());
		return true;
	}

	private static bool TryFindFirstOldFieldIndex(OldBuildingAndLevelFieldReplacements fieldReplacements,
	                                              ConstantList<FamilyFieldIdInHierarchy> fields,
	                                              out int index)
	{
		index = 0;

		// An empty hierarchy finds no old field and yields false.
		while (index < fields.Count) {
			// We can stop at the first occurrence of a reference to an old field.
			if (fieldReplacements.IsOldFamily(fields[index].FacadeId)) {
				return true;
			}

			index += 1;
		}

		return false;
	}

	private static PrecedingBuildingReference RewriteBuildingReference(OldBuildingAndLevelFieldReplacements fieldReplacements,
	                                                                   ConstantList<FamilyFieldIdInHierarchy> fields,
	                                                                   int index,
	                                                                   bool startsAtLevel,
	                                                                   ConstantList<FamilyFieldIdInHierarchy>.Builder rewrittenFields)
	{
		var fieldBeforeReference = fields[index];

		var precedingBuildingReference = IsLevelBuildingReference(fieldReplacements, fields, index, startsAtLevel)
			                                 ? PrecedingBuildingReference.LevelBuilding
			                                 : PrecedingBuildingReference.ObjectBuilding;

		// Only an object building reference needs an explicit replacement step; a level building
		// reference is absorbed by the location of the next step.
		if (precedingBuildingReference == PrecedingBuildingReference.ObjectBuilding) {
			var currentBuildingReplacement = fieldReplacements.ObjectCurrentBuildingReplacement;
			rewrittenFields.Add(new FamilyFieldIdInHierarchy(currentBuildingReplacement.FacadeId, currentBuildingReplacement.PropertyId, fieldBeforeReference.FamilyLocation));
		}

		// When the building reference is the final step, the id would otherwise end without a
		// value, so the building name above the construction stands in as the value field.
		if (index == fields.Count - 1)
		{
			rewrittenFields.Add(fieldReplacements.BuildingNameAboveConstruction);
		}

		return precedingBuildingReference;
	}

	private static bool IsLevelBuildingReference(OldBuildingAndLevelFieldReplacements fieldReplacements,
	                                             ConstantList<FamilyFieldIdInHierarchy> fields,
	                                             int index,
	                                             bool startsAtLevel)
	{
		// At index zero there is no preceding field to inspect, so the caller's starting point
		// decides: starting at the level means the first building reference is the level's
		// building.
		if (index == 0) {
			return startsAtLevel;
		}

		var fieldBefore = fields[index - 1];

		// A building reference directly after a current-level reference is the level's building;
		// in every other position it is treated as the object's building.
		return fieldReplacements.IsCurrentLevelReference(fieldBefore.FacadeId, fieldBefore.FieldId);
	}

	private static bool TryRewriteStep(OldBuildingAndLevelFieldReplacements fieldReplacements,
	                                   FamilyFieldIdInHierarchy field,
	                                   bool isLastStep,
	                                   PrecedingBuildingReference precedingBuildingReference,
	                                   [MaybeNullWhen(false)] out FamilyFieldIdInHierarchy rewrittenField)
	{
		var location = field.FamilyLocation;

		// A step following a building reference must stay within the same building or building
		// level; any other location cannot be expressed after the reference, so the whole id is
		// not rewritable.
		if (precedingBuildingReference != PrecedingBuildingReference.None) {
			switch (location.Location) {
				case FamilyLocation.Self:
				case FamilyLocation.AnyLevel:
					break;
				default:
					rewrittenField = default;
					return false;
			}

			// The step after a building reference takes its location from the kind of building
			// reference, not from the original field, because the old building hop has been
			// dropped or replaced.
			location = GetLocationAfterBuildingReference(fieldReplacements, field, precedingBuildingReference);
		}

		// Fields of families that are not old keep their id; they are rebuilt only when a
		// preceding building reference changed their location.
		if (!fieldReplacements.IsOldFamily(field.FacadeId)) {
			rewrittenField = precedingBuildingReference == PrecedingBuildingReference.None
				                 ? field
				                 : new FamilyFieldIdInHierarchy(field.FacadeId, field.FieldId, location);

			return true;
		}

		// Both a replacing family and a replacing field are required; lacking either makes this
		// step, and the whole id, not rewritable.
		if (!fieldReplacements.TryGetReplacingFamily(field.FacadeId, out var replacingFamily)
		 || !TryGetReplacingStepField(fieldReplacements, field, isLastStep, out var replacingField)) {
			rewrittenField = default;
			return false;
		}

		rewrittenField = new FamilyFieldIdInHierarchy(replacingFamily, replacingField, location);

		return true;
	}

	private static FamilyLocationInHierarchy GetLocationAfterBuildingReference(OldBuildingAndLevelFieldReplacements fieldReplacements,
	                                                                           FamilyFieldIdInHierarchy field,
	                                                                           PrecedingBuildingReference precedingBuildingReference)
	{
		return precedingBuildingReference switch
		{
			PrecedingBuildingReference.LevelBuilding => fieldReplacements.GetBuildingFieldLocation(field.FacadeId),

			// In the case of an object reference, the location in hierarchy is determined by the model family.
			// Some family definitions allow any level from the data model family, while some only allow a specific level (e.g. building or level).
			// Consecutively, whether a reference to the current building remains in the same building might differ based on this definition.
			// Either way, the location after the object building is retained from the model family definition.
			//
			// For this reason, we use the 'any level' location here that works for any and keeps the model defined building reference location.
			PrecedingBuildingReference.ObjectBuilding => new FamilyLocationInHierarchy(FamilyLocation.AnyLevel, 0),

			_ => throw new InvalidEnumArgumentException(nameof(precedingBuildingReference), (int)precedingBuildingReference, typeof(PrecedingBuildingReference))
		};
	}

	private static bool TryGetReplacingStepField(OldBuildingAndLevelFieldReplacements fieldReplacements,
	                                             FamilyFieldIdInHierarchy field,
	                                             bool isLastStep,
	                                             [MaybeNullWhen(false)] out DataValueFieldId fieldId)
	{
		// Intermediate steps must map to a reference field so the hierarchy can continue; only the
		// final step maps to a value field, and a field may have one replacement without the
		// other.
		if (!isLastStep) {
			return fieldReplacements.TryGetReplacingReference(field.FacadeId, field.FieldId, out fieldId);
		}

		return fieldReplacements.TryGetReplacingValueField(field.FacadeId, field.FieldId, out fieldId);
	}

	private enum PrecedingBuildingReference
	{
		None,

		LevelBuilding,

		ObjectBuilding
	}
}
