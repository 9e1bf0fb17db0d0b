/*
 * Carries one main-set entry's order key and instance id, together with its number and page number
 * overrides.
 */
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Bim.Reactors.Documentation;

internal readonly record struct MainSetNumberingItem(DocumentationSetOrderKey OrderKey, InstanceId Id, NumberOverride NumberOverride, NumberOverride PageNumberOverride);
