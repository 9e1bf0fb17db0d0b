using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using Eldeza.CadManualTraceRouting.Commands.Jig;
using Eldeza.CadTraceRouting.Common.JointElementSelectionProfile;
using Eldeza.Editor.Pipe.Events;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ProductCategorization.Data;
using Eldeza.TraceRouting.Controls;
using Eldeza.TraceRouting.PointFixation;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadManualTraceRouting.Commands.ViewModels;

/// <summary>
/// The settings of a manual routing, shown in its settings window and read by the command and its jig.
/// Written from <see cref="ConcurrentManualTraceRoutingViewModel"/> and its committed call logger; no file
/// of the first commit holds it.
/// </summary>
internal interface IConcurrentManualTraceRoutingViewModel : INotifyPropertyChanged
{
    ProjectAndStandardProductCollection TraceSystems { get; }

    CategorizedProduct SelectedTraceSystem { get; set; }

    IReadOnlyList<ConstructionItem> ConstructionItems { get; }

    ConstructionItem SelectedConstruction { get; set; }

    IReadOnlyList<TraceProductViewModel> TraceProductsAvailableForSelection { get; }

    IReadOnlyList<ProductId> AllRecentTraceProductIds { get; }

    bool HasAnyTraceProducts { get; }

    TraceProductViewModel? SelectedProduct { get; set; }

    TraceAxisKind SelectedTraceAxisKind { get; set; }

    bool RouteAndIncutUsingOnlyExistingAngles { get; set; }

    IReadOnlyList<IPointFixation> PointFixations { get; }

    IPointFixation SelectedPointFixation { get; set; }

    /// <summary>
    /// True while a route is being drawn.
    /// </summary>
    bool IsRouting { get; set; }

    IReadOnlyList<UsedJointElementViewModel> UsedJointElementViewModels { get; }

    ITraceRoutingProductsTreeViewModel AvailableJointElementsViewModel { get; }

    IJointElementsSelectionProfilesViewModel JointElementsSelectionProfilesViewModel { get; }

    IInformationToRouteTraceProvider InformationToRouteTraceProvider { get; }

    /// <summary>
    /// Takes the system, construction and trace of a trace the user picks in the drawing.
    /// </summary>
    ICommand GetParametersFromOtherTrace { get; }

    void SetUsedJointElements(IReadOnlyList<JointElementForJig> jointElements);

    ConstantList<TraceRoutingNamedProduct> GetUsedJointElementProducts();

    void ShowTraceSelectWindow(Window owner);

    void UpdatePointFixationsValues(in Position3D endTracePoint);

    void UpdatePointFixationsBasePoint(in Position3D constructionBasePoint);

    void ChangePointFixationsBasePointKeepingFixedPositions(in Position3D constructionBasePoint);

    void SetSelectedSystemAndConstruction(TraceSystemAndConstruction systemAndConstruction);

    TraceSystemAndConstruction GetSelectedSystemAndConstruction();
}
