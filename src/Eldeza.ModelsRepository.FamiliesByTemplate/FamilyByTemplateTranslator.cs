/*
 * Copies property values from a source predefined family onto a destination one, and checks a
 * product instance's families against the families a product requires. TranslateProperties first
 * makes the destination properties auto-unlockable. It then builds an id translator mapping the
 * source family to the destination family and, when the source is bound, the source product
 * instance to the destination one. Each source property whose field id translates is written to
 * the destination as a transient value, direct formulas being turned into indirect ones first. The
 * two matching methods share one path: get the destination instance's existing families and the
 * required facade ids from the provider, then either test the match or list the mismatches.
 */
using System;

using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Functional;
using Eldeza.ModelsRepository.Cloning;
using Eldeza.ModelsRepository.Cloning.Implementation;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.EvaluableFields;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.Objects;
using Eldeza.ModelsRepository.ObjectsProperties;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.Utils;

using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.Constant.Set;

namespace Eldeza.ModelsRepository.FamiliesByTemplate
{
	/// <summary>
	/// Registered with the container as one instance per request within the scope tagged by
	/// IProjectLifetimeTag.
	/// </summary>
	[InstancePerRequest(typeof(IProjectLifetimeTag))]
	internal sealed class FamilyByTemplateTranslator : IFamilyByTemplateTranslator
	{
		#region Private Fields

		private readonly IConcurrentInstanceFieldSettersAccessor _instanceFieldSettersAccessor;
		private readonly IConcurrentFamiliesForMatchingProvider _familiesForMatchingProvider;
		private readonly IConcurrentFormulaValueConverter _formulaValueConverter;

		#endregion Private Fields

		#region Initialization

		public FamilyByTemplateTranslator(IConcurrentInstanceFieldSettersAccessor instanceFieldSettersAccessor,
										  IConcurrentFamiliesForMatchingProvider familiesForMatchingProvider,
										  IConcurrentFormulaValueConverter formulaValueConverter)
		{
			Guard.ThrowIf.Argument.IsNull(formulaValueConverter, nameof(formulaValueConverter));
			Guard.ThrowIf.Argument.IsNull(familiesForMatchingProvider, nameof(familiesForMatchingProvider));
			Guard.ThrowIf.Argument.IsNull(instanceFieldSettersAccessor, nameof(instanceFieldSettersAccessor));

			_instanceFieldSettersAccessor = instanceFieldSettersAccessor;
			_familiesForMatchingProvider = familiesForMatchingProvider;
			_formulaValueConverter = formulaValueConverter;
		}

		#endregion Initialization

		#region Public Methods

		public void TranslateProperties(IRepositoryReadAccess readAccess,
										Optional<ProductInstanceId> sourceBoundProductInstanceId,
										ProductInstanceId destinationBoundProductInstanceId,
										IReadOnlyPredefinedFamily sourceFamily,
										IPredefinedFamily destinationFamily)
		{
			Guard.ThrowIf.Argument.IsNull(readAccess, nameof(readAccess));
			Guard.ThrowIf.Argument.IsNull(destinationFamily, nameof(destinationFamily));
			Guard.ThrowIf.Argument.IsNull(sourceFamily, nameof(sourceFamily));

			// Applies to every destination property, including those the loop later skips or
			// clears.
			destinationFamily.MakeAllPropertiesAutoUnlockable();

			// The map has one or two entries: source family to destination family always, plus
			// source product instance to destination instance when the source is bound.
			FamilyByTemplateInstanceIdTranslator translator = BuildIdTranslator(sourceBoundProductInstanceId,
																				destinationBoundProductInstanceId,
																				sourceFamily.Id,
																				destinationFamily.Id);
			TranslateFamilyProperties(readAccess, translator, sourceFamily, destinationFamily);
		}

		public bool DoesMatchRequiredFamilies(IRepositoryReadAccess readAccess,
											  IReadOnlyProduct requiredFamiliesComposition,
											  IReadOnlyProductInstance destinationProductInstance)
		{
			Guard.ThrowIf.Argument.IsNull(readAccess, nameof(readAccess));
			Guard.ThrowIf.Argument.IsNull(destinationProductInstance, nameof(destinationProductInstance));
			Guard.ThrowIf.Argument.IsNull(requiredFamiliesComposition, nameof(requiredFamiliesComposition));

			IFamiliesForMatching existingFamiliesForMatching = _familiesForMatchingProvider.Provide(readAccess,
																									destinationProductInstance);
			// Required families come from the product composition alone and are materialized into
			// a set of facade ids before the comparison.
			ConstantSet<FamilyFacadeId> requiredFamiliesForMatching = _familiesForMatchingProvider.Provide(requiredFamiliesComposition)
																								   .ToConstantSet();

			return existingFamiliesForMatching.DoesMatchRequiredFamilies(requiredFamiliesForMatching);
		}

		/// <summary>
		/// Uses the same two inputs as DoesMatchRequiredFamilies but returns per-mismatch details,
		/// passing readAccess and the composition on so the details can be built.
		/// </summary>
		public ConstantList<FamiliesMismatchInfo> GetFamilyMismatches(IRepositoryReadAccess readAccess,
																	  IReadOnlyProduct requiredFamiliesComposition,
																	  IReadOnlyProductInstance destinationProductInstance)
		{
			Guard.ThrowIf.Argument.IsNull(readAccess, nameof(readAccess));
			Guard.ThrowIf.Argument.IsNull(destinationProductInstance, nameof(destinationProductInstance));
			Guard.ThrowIf.Argument.IsNull(requiredFamiliesComposition, nameof(requiredFamiliesComposition));

			IFamiliesForMatching existingFamiliesForMatching = _familiesForMatchingProvider.Provide(readAccess,
																									destinationProductInstance);
			ConstantSet<FamilyFacadeId> requiredFamiliesForMatching = _familiesForMatchingProvider.Provide(requiredFamiliesComposition)
																								   .ToConstantSet();

			return existingFamiliesForMatching.GetFamilyMismatchesInfo(readAccess,
																	   requiredFamiliesComposition,
																	   requiredFamiliesForMatching);
		}

		#endregion Public Methods

		#region Private Methods

		private static FamilyByTemplateInstanceIdTranslator BuildIdTranslator(Optional<ProductInstanceId> sourceProductInstanceId,
																			  ProductInstanceId destinationProductInstanceId,
																			  FamilyId sourceFamilyByTemplateId,
																			  FamilyId destinationFamilyByTemplateId)
		{
			// Starts with capacity 0; at most two pairs are added below.
			var translationMapBuilder = ConstantDictionary.CreateBuilder<InstanceId, InstanceId>(0);

			if (sourceProductInstanceId.HasValue)
			{
				// Skipped for an unbound source; absent product ids are then resolved through the
				// translator's default instead.
				translationMapBuilder.Add(sourceProductInstanceId.Value.AsUntyped(), destinationProductInstanceId.AsUntyped());
			}

			// The family pair is always added, since property field ids are translated through
			// their family id.
			translationMapBuilder.Add(sourceFamilyByTemplateId.AsUntyped(), destinationFamilyByTemplateId.AsUntyped());

			// The destination product instance id doubles as the default for absent optional
			// product ids, so unbound source values end up bound to the destination instance.
			return new FamilyByTemplateInstanceIdTranslator(translationMapBuilder.MoveToConstant(),
															destinationProductInstanceId);
		}

		private void TranslateFamilyProperties(IRepositoryReadAccess readAccess,
											   FamilyByTemplateInstanceIdTranslator translator,
											   IReadOnlyPredefinedFamily sourceFamily,
											   IPredefinedFamily destinationFamily)
		{
			IReadOnlyRepositoryObjectReflection sourceObjectReflection = sourceFamily.GetObjectReflection();
			IRepositoryObjectReflection destinationObjectReflection = destinationFamily.GetObjectReflection();

			foreach (IReadOnlyPropertyInstance sourceProperty in sourceFamily.GetProperties())
			{
				InstanceFieldId sourcePropertyFieldId = sourceProperty.FieldId;

				// A property whose family id does not translate is skipped and its destination
				// value is left untouched.
				bool doesTranslatedPropertyExist = translator.TryTranslateInstanceFieldId(sourceObjectReflection,
																						  destinationObjectReflection,
																						  sourcePropertyFieldId,
																						  out InstanceFieldId destinationPropertyFieldId);
				if (!doesTranslatedPropertyExist)
				{
					continue;
				}

				// A source property without an instance value is not copied; instead any transient
				// value on the matching destination property is cleared.
				if (!sourceProperty.TryGetInstanceValue(out IEvaluableValue sourcePropertyValue))
				{
					destinationFamily.GetProperty(destinationPropertyFieldId.DataFieldId).ClearTransientValue();
					continue;
				}

				// Direct formulas are converted to indirect form before writing; constants and
				// indirect formulas pass through unchanged.
				IEvaluableValue translatedPropertyValue = ConvertToIndirectFormulaValueInCaseOfDirectOne(readAccess,
																										 sourcePropertyValue);
				// The setter is chosen by the value's type and receives both object reflections
				// and the translator; isTransient marks the written value as transient.
				_instanceFieldSettersAccessor.GetSetter(translatedPropertyValue.ValueType)
											 .SetInstanceField(sourceObjectReflection,
															   destinationObjectReflection,
															   destinationPropertyFieldId,
															   translatedPropertyValue,
															   translator,
															   isTransient: true);
			}
		}

		private IEvaluableValue ConvertToIndirectFormulaValueInCaseOfDirectOne(IRepositoryReadAccess readAccess,
																			   IEvaluableValue evaluableValue)
		{
			// Constant and indirect formula values are returned as they are, and the indirect case
			// is tested before the expression case, so a value implementing both interfaces is not
			// converted again. Any other value with an expression goes through the formula
			// converter, and every remaining type throws ArgumentOutOfRangeException.
			return evaluableValue switch
			{
				IConstantValue cv => cv,
				IIndirectFormulaValue fv => fv,
				IEvaluableValueWithExpression fv => _formulaValueConverter.ConvertToIndirect(readAccess, fv),
				_ => throw new ArgumentOutOfRangeException(nameof(evaluableValue), evaluableValue.GetType(), null)
			};
		}

		#endregion Private Methods
	}
}
