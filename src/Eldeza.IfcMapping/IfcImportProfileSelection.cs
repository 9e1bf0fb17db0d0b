/*
 * Value record pairing a chosen import profile id with its class and property import modes.
 */
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.IfcMapping;

public sealed record IfcImportProfileSelection(ProductId ProfileId, IfcClassesImportMode ClassesImportMode,
                                               IfcPropertiesImportMode PropertiesImportMode);
