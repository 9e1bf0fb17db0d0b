/*
 * Pairs a register entry of any type with its documentation set order key.
 */
using Eldeza.ModelsRepository.BasicData.Documentation;

namespace Eldeza.Bim.CacheControllers.Documentation;

internal readonly record struct OrderedRegisterEntry<TEntry>(
    DocumentationSetOrderKey OrderKey,
    TEntry Entry);
