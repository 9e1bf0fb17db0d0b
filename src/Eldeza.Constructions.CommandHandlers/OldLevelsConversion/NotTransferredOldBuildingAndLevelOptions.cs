/*
 * Adds one summary entry for each pair of product and custom option name whose custom family on a
 * replaced old instance still holds at least one property value. User custom options are skipped.
 * Families without a custom description, or without any value, produce no entry.
 */
namespace Eldeza.Constructions.CommandHandlers.OldLevelsConversion;

using System.Collections.Generic;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.ObjectsProperties;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.Families;

internal static class NotTransferredOldBuildingAndLevelOptions   // Used in step 5e.
{
	internal static void Report(ConvertedConstructions constructions, ConversionSummary summary)
	{
		Guard.ThrowIf.Argument.IsNull<ConvertedConstructions>(constructions, nameof(constructions));
		Guard.ThrowIf.Argument.IsNull<ConversionSummary>(summary, nameof(summary));

		// Keyed by product id and option name, so an option found on several old instances of the
		// same product is reported once.
		var reportedOptions = new HashSet< (ProductId, string) >();

		foreach (ConvertedConstructions.OldInstanceReplacement replacement in constructions.OldInstanceReplacements)
		{
			IReadOnlyProduct product = replacement.Owner.AsReadOnly();

			foreach (ReadOnlyProductInstanceFamily instanceFamily in replacement.OldInstance.AsReadOnly().Families)
			{
				IReadOnlyFamily repositoryObject = instanceFamily.AsRepositoryObject();
				
				if (repositoryObject.FamilyDescription is not IReadOnlyCustomFamilyDescription customDescription)
				{
					continue;
				}

				// The Add call is evaluated last, so a pair is marked as reported only after the
				// other two checks have passed.
				if (!UserCustomOptions.IsUserCustomOption(customDescription) &&
				    HasValues(repositoryObject) &&
				    reportedOptions.Add( (product.Id, customDescription.Name) ))
				{
					summary.Add(CommandHandlers.Resources.Strings.OldLevelOptionsNotTransferred, product, customDescription.Name);
				}
			}
		}
	}


	private static bool HasValues(IReadOnlyFamily family)
	{
		foreach (IReadOnlyPropertyInstance instance in family.GetProperties())
		{
			if (instance.TryGetInstanceValue(out _))
			{
				return true;
			}
		}

		return false;
	}
}
