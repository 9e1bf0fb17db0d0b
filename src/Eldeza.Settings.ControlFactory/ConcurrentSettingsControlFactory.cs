using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Settings.ControlFactory.ControlCreators;
using Eldeza.Settings.Representation;

namespace Eldeza.Settings.ControlFactory;

/// <summary>
/// Фабрика элементов управления для параметров, которые могут одновременно отображаться несколькими представлениями.
/// </summary>
public interface IConcurrentSettingsControlFactory
{
    /// <summary>
    /// Создает соответствующий элемент управления по представления модели.
    /// </summary>
    /// <param name="viewModel">Модель представления.</param>
    /// <returns>
    /// Элемент управления, предназначенный для отображения и редактирования параметра
    /// в соответствии с типом представления модели.
    /// </returns>
    UserControl CreateControl(ISettingsTreeBranchViewModel viewModel);
}

/// <summary>
/// One instance is shared per application lifetime scope, so the creator list is resolved once and
/// reused for every call.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
internal sealed class ConcurrentSettingsControlFactory : IConcurrentSettingsControlFactory
{
    private readonly IReadOnlyList<IConcurrentSettingsControlCreator> _controlCreators;

    /// <summary>
    /// The creators arrive in registration order, but since lookup uses Single the order never
    /// decides which one wins.
    /// </summary>
    public ConcurrentSettingsControlFactory(IReadOnlyList<IConcurrentSettingsControlCreator> controlCreators)
    {
        Guard.ThrowIf.Argument.IsNull(controlCreators);

        _controlCreators = controlCreators;
    }

    public UserControl CreateControl(ISettingsTreeBranchViewModel viewModel)
    {
        Guard.ThrowIf.Argument.IsNull(viewModel);

        // Single throws when no creator matches the view model or when more than one does, so
        // every branch type must map to exactly one registered creator.
        return _controlCreators.Single(creator => creator.CanCreateControlFor(viewModel))
            .CreateControl(viewModel);
    }
}
