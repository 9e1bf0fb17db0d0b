/*
 * Inserts an instance of a chosen product into the product shown in the active CAD document.
 * InvokeAsync first pops the menu parameters naming the product to insert, then asks the user for
 * an insertion point, then has the insertion resolver work out the insertion details. Last, it
 * sends an InsertProductInstanceCommand through the repository commands client. Each step can end
 * the command early: missing or self-referencing parameters print a message, and an unpicked point
 * ends it silently. Resolver or command failures are published as warning notifications.
 */
using System;
using Eldeza.CadCommands;
using Eldeza.CadCommands.Attributes;
using Eldeza.CadContextMenu.MenuCommandParameters;
using Eldeza.CadPlatform;
using Eldeza.CadPlatform.Services;
using Eldeza.CadPlatform.Tasks;
using Eldeza.Editor.Basic.Events.InsertProductInstance;
using Eldeza.EventBroker;
using Eldeza.Functional;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Notification;
using Eldeza.CadProjectDemo.Commands.MonitorInputPoint;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Client;
using Prisarix.Common.Guard;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadProjectDemo.Commands;

/// <summary>
/// Registered under the "ELDEZA_ADD_PRODUCT_INSTANCE" name; the context-menu executor sends that
/// exact string, so both must change together.
/// </summary>
[ProjectDocumentCadCommand(
   "ELDEZA_COMMON",
   "ELDEZA_ADD_PRODUCT_INSTANCE",
   typeof(CommandDescriptionProviders.AddProductInstanceCommandDescriptionProvider),
   Prisarix.CadInterop.Commands.ModalCadCommandType.ModalCadCommand)]
internal sealed class AddProductInstanceCadCommand : IProjectDocumentCommand
{
   private readonly IConcurrentRepositoryCommandsClient _commandsClient;
   private readonly IInputPointVerifier _inputPointVerifier;
   /// <summary>
   /// Holds the parameters queued with the command, such as the product id the context-menu
   /// executor sends; InvokeAsync takes them out through TryPopProductToInsert.
   /// </summary>
   private readonly IConcurrentMenuCommandParametersManager _parametersManager;
   private readonly IConcurrentEventPublisher _eventPublisher;
   private readonly IProductInsertionResolver _insertionResolver;

   public AddProductInstanceCadCommand(
      IConcurrentRepositoryCommandsClient commandsClient,
      IInputPointVerifier inputPointVerifier,
      IConcurrentMenuCommandParametersManager parametersManager,
      IConcurrentEventPublisher eventPublisher,
      IProductInsertionResolver insertionResolver)
   {
      ThrowIf.Argument.IsNull(eventPublisher, nameof(eventPublisher));
      ThrowIf.Argument.IsNull(parametersManager, nameof(parametersManager));
      ThrowIf.Argument.IsNull(inputPointVerifier, nameof(inputPointVerifier));
      ThrowIf.Argument.IsNull(commandsClient, nameof(commandsClient));
      ThrowIf.Argument.IsNull(insertionResolver, nameof(insertionResolver));

      _commandsClient = commandsClient;
      _inputPointVerifier = inputPointVerifier;
      _parametersManager = parametersManager;
      _eventPublisher = eventPublisher;
      _insertionResolver = insertionResolver;
   }

   /// <summary>
   /// Always allows execution with an empty error; the product checks happen later in InvokeAsync
   /// and, before that, in the context-menu executor's CanExecuteImpl.
   /// </summary>
   public bool CanExecute(ProjectDocumentCommandCanExecuteParameters canExecuteParameters, out string errorString)
   {
      errorString = string.Empty;
      return true;
   }

   public async CadTask InvokeAsync(CadCommandEnvironmentProvider provider, ProjectDocumentCommandParameters parameters)
   {
      ThrowIf.Argument.IsNull(parameters, nameof(parameters));
      ThrowIf.Argument.IsNull(provider, nameof(provider));

      // Runs before the point prompt, so the user is never asked for a point when there is nothing
      // valid to insert; a missing entry and an insert-into-itself both end with the same message.
      if (!TryPopProductToInsert(parameters.ProductId, out var productToInsertId))
      {
         provider.CadEnvironment.InputManager.Print(Resources.Strings.NoComponentSelected);
         return;
      }

      var inputManager = provider.CadEnvironment.InputManager;
      // The scale comes from the view data entry, or its default; when no point is returned the
      // command stops without any message.
      if (!inputManager.TryGetPoint(
          parameters.Document,
          parameters.DwgViewDataEntry.GetDwgScaleOrDefault(),
          Resources.Strings.SelectInsertionPoint,
          out var insertPosition,
          out _))
         return;

      InsertionDetails details = await GetInsertionDetailsAsync(parameters, productToInsertId);
      // Null covers both a resolver failure, already reported as a warning, and a resolver that
      // found no details; in both cases nothing is sent.
      if (details is null)
         return;

      await SendInsertCommandAsync(parameters, productToInsertId, insertPosition, details);
   }

   private bool TryPopProductToInsert(ModelId destinationProductId,
      out ProductId productToInsertId)
   {
      if (!_parametersManager.TryPopParameters(out AddProductInstanceCadCommandParameters? parameters))
      {
         productToInsertId = default;
         return false;
      }

      productToInsertId = parameters.ProductToInsertId;
      // Rejects inserting a product into itself: with destination model M and parameters naming a
      // product of model M, this returns false even though parameters were popped.
      return !productToInsertId.ModelId.Equals(destinationProductId);
   }

   private async CadTask<InsertionDetails> GetInsertionDetailsAsync(
      ProjectDocumentCommandParameters parameters, ProductId productToInsertId)
   {
      // The Fallible carries an error text on failure, and the Optional separates "resolved, but
      // no details" from real details.
      Fallible<Optional<InsertionDetails>> result =
         await _insertionResolver.ResolveAsync(parameters.ProductId, parameters.ViewId, productToInsertId);

      if (!result.TryGetValue(out Optional<InsertionDetails> details, out string error))
      {
         _eventPublisher.PublishNotification(error, NotificationLevel.Warning);
         return null;
      }

      // An empty Optional becomes null with no notification, unlike the error branch above.
      return details.HasValue ? details.Value : null;
   }

   private async CadTask SendInsertCommandAsync(ProjectDocumentCommandParameters parameters,
      ProductId productToInsertId,
      Position3D insertPosition,
      InsertionDetails details)
   {
      // Origin at the picked point with world X, Y and Z as axes, so the instance is only
      // translated: a pick at (10, 5, 0) moves it by that vector with no rotation or scaling.
      var matrix = new TransformationMatrix(in insertPosition, in Vector3.XAxis, in Vector3.YAxis, in Vector3.ZAxis);
      // After execution, ContinueOnCadThread returns to the CAD thread before the output is
      // handled; an error is published as a warning and the new ProductInstanceId is discarded.
      var insertProductInstanceCommand = new InsertProductInstanceCommand(
         productToInsertId.ModelId,
         parameters.ProductId,
         matrix,
         parameters.ViewId,
         _inputPointVerifier.CanFixInputPoint(),
         details);

      (await _commandsClient
            .ExecuteCommandAsync<IFallibleCommandOutput<ProductInstanceId>>(insertProductInstanceCommand)
            .ContinueOnCadThread())
            .TryGetAndHandleCommandOutput(
               error => _eventPublisher.PublishNotification(error, NotificationLevel.Warning),
               out _);
   }
}
