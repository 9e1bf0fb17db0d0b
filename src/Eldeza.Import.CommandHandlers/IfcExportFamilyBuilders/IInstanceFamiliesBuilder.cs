/*
 * Declares the step that builds an instance's families and adds them. All inputs and outputs
 * travel in a single InstanceFamilyBuildingContext, and nothing is returned, so results must be
 * read back from that context.
 */
using Eldeza.IfcMapping;
using Eldeza.ModelsRepository.Products;
using Eldeza.Import.CommandHandlers;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.Families;
using Prisarix.Collections.WriteProtected.ReadOnly.Dictionary;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.IfcImport.Primitives;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Utils;
using Prisarix.Collections.WriteProtected.Constant.List;
using Eldeza.Functional;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.ObjectsProperties;

namespace Eldeza.Import.CommandHandlers.IfcExportFamilyBuilders
{
    internal interface IInstanceFamiliesBuilder
    {
        void BuildAndAddInstanceFamilies(InstanceFamilyBuildingContext context);
    }
}
