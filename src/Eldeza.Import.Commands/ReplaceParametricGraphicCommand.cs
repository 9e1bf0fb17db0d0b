/*
 * Carries raw parametric graphic data and its variable list for a product, as a repository command
 * with empty output. The product id goes to the ProductCommand base class.
 */
namespace Eldeza.Import.Commands;

using Eldeza.CommonValueObjects;
using Eldeza.Editor.Basic.Events.Product;
using Eldeza.Import.Commands.Resources;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.RepositoryCommands.Base;
using Prisarix.Collections.WriteProtected.Constant.List;



public sealed class ReplaceParametricGraphicCommand : ProductCommand, IRepositoryCommand<EmptyOutput>
{
    public ReplaceParametricGraphicCommand (ModelId productId, byte[] data, ConstantList<ParametricGraphicVariable> parametricGraphicVariables)
        : base(productId)
    {
        #region Предусловия

        // The variable list is a struct, so it is checked for initialization instead of null.
        Guard.ThrowIf.Argument.IsStructNotInitialized(parametricGraphicVariables.IsValid, nameof(parametricGraphicVariables));
        Guard.ThrowIf.Argument.IsNull(data, nameof(data));

        #endregion

        Data = data;
        ParametricGraphicVariables = parametricGraphicVariables;
    }


    public string Name => Strings.ReplaceParametricGraphicCommand;


    /// <summary>
    /// The array is stored as passed, so later changes the caller makes to it are visible through
    /// this property.
    /// </summary>
    public byte[] Data { get; }


    public ConstantList<ParametricGraphicVariable> ParametricGraphicVariables { get; }
}
