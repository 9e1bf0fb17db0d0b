/*
 * Bundles a view template product description with the graphical layout descriptions needed for
 * its creation.
 */
using System.Collections.Generic;
using Eldeza.Bim.Descriptions;

namespace Eldeza.Bim.CacheControllers;

internal readonly record struct DataForDwgViewTemplateCreation(
    IDwgViewTemplateProductDescription TemplateProductDescription,
    IReadOnlyCollection<IDwgViewGraphicalLayoutProductInstanceDescription> GraphicalLayoutDescriptions);
