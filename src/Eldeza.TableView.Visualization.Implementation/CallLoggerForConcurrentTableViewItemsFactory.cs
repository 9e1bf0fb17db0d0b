/*
 * Wraps an IConcurrentTableViewItemsFactory and forwards each item-creation method to it
 * unchanged, logging every call. Each method follows the same sequence. It writes its arguments
 * into one text line and logs it at Debug, then times the inner call with a Stopwatch. It logs the
 * returned tree item with the elapsed milliseconds, or logs a thrown exception as a Warning and
 * rethrows it. ColumnAdded notifications from the wrapped factory are passed on to handlers
 * registered on the wrapper, so subscribers attach here and not to the wrapped factory.
 */
namespace Eldeza.TableView.Visualization.Implementation
{
	/// <summary>
	/// DebuggerStepThrough lets the debugger skip these wrapper members when stepping into factory
	/// calls.
	/// </summary>
	[global::System.Diagnostics.DebuggerStepThrough]
	[Eldeza.Interceptors.InterceptorProxyClass]
	internal sealed class CallLoggerForConcurrentTableViewItemsFactory : IConcurrentTableViewItemsFactory
	{
		/// <summary>
		/// The wrapped factory receives every call, and its ColumnAdded event is the only source of
		/// this wrapper's ColumnAdded notifications.
		/// </summary>
		private readonly IConcurrentTableViewItemsFactory __item0;
		private readonly Prisarix.Common.Logging.ILogger _logger;

		/// <summary>
		/// Stores the handlers registered on the wrapper. The relay method raises it whenever the
		/// wrapped factory raises ColumnAdded.
		/// </summary>
		private event ColumnItemAddedEventHandler Eldeza_TableView_Visualization_Implementation_IConcurrentTableViewItemsFactory_ColumnAdded;

		event ColumnItemAddedEventHandler IConcurrentTableViewItemsFactory.ColumnAdded
		{
			add
			{
				// The logged name is the wrapped factory's type name, so log entries read as calls
				// on that factory rather than on the wrapper.
				string methodName = "Eldeza.TableView.Visualization.Implementation.ConcurrentTableViewItemsFactory.add_ColumnAdded";
				global::System.Text.StringBuilder arguments = new global::System.Text.StringBuilder();
				arguments.Append($"Eldeza.TableView.Visualization.Implementation.ColumnItemAddedEventHandler value = {value} ");
				_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
				global::System.Diagnostics.Stopwatch stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
				try
				{
					// A null value leaves the invocation list unchanged, and the same handler
					// added twice runs twice for each added column.
					Eldeza_TableView_Visualization_Implementation_IConcurrentTableViewItemsFactory_ColumnAdded += value;
					stopwatch.Stop();
					_logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
				}
				catch (global::System.Exception __exception)
				{
					_logger.Warning("{MethodName} throws {@Exception}", methodName, __exception);
					// A bare throw preserves the stack trace. In this path no elapsed time is
					// logged because the stopwatch is left running.
					throw;
				}
			}
			remove
			{
				string methodName = "Eldeza.TableView.Visualization.Implementation.ConcurrentTableViewItemsFactory.remove_ColumnAdded";
				global::System.Text.StringBuilder arguments = new global::System.Text.StringBuilder();
				arguments.Append($"Eldeza.TableView.Visualization.Implementation.ColumnItemAddedEventHandler value = {value} ");
				_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
				global::System.Diagnostics.Stopwatch stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
				try
				{
					// Removing a handler that is not registered has no effect. With duplicates,
					// one registration is removed per call.
					Eldeza_TableView_Visualization_Implementation_IConcurrentTableViewItemsFactory_ColumnAdded -= value;
					stopwatch.Stop();
					_logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
				}
				catch (global::System.Exception __exception)
				{
					_logger.Warning("{MethodName} throws {@Exception}", methodName, __exception);
					throw;
				}
			}
		}

		/// <summary>
		/// Receives ColumnAdded from the wrapped factory and raises the wrapper's event with the
		/// same event arguments. Unlike a sender-based handler, there is no sender to substitute.
		/// </summary>
		private void Eldeza_TableView_Visualization_Implementation_IConcurrentTableViewItemsFactory_ColumnItemAddedEventHandler_ColumnAdded(ColumnItemAddedEventArgs eventArgs)
		{
			// The null-conditional call does nothing when no handler is registered, so unobserved
			// column additions are dropped silently.
			Eldeza_TableView_Visualization_Implementation_IConcurrentTableViewItemsFactory_ColumnAdded?.Invoke(eventArgs);
		}

		internal CallLoggerForConcurrentTableViewItemsFactory(IConcurrentTableViewItemsFactory __value, Prisarix.Common.Logging.ILogger logger)
		{
			// Null checks run before the field is set and before subscribing, since the
			// subscription dereferences __item0.
			Guard.ThrowIf.Argument.IsNull(__value, "__value");
			Guard.ThrowIf.Argument.IsNull(logger, "logger");
			_logger = logger;
			__item0 = __value;
			// From here on, columns added by the wrapped factory reach the wrapper's subscribers,
			// including columns created through calls that bypass this wrapper.
			__item0.ColumnAdded += Eldeza_TableView_Visualization_Implementation_IConcurrentTableViewItemsFactory_ColumnItemAddedEventHandler_ColumnAdded;
		}

		/// <summary>
		/// Forwards the column request with all five arguments in their original order and returns
		/// the wrapped factory's item unchanged.
		/// </summary>
		public Eldeza.TableView.Visualization.Implementation.TreeItems.TableViewColumnTreeItem CreateColumnItem(Eldeza.TableView.Visualization.Implementation.TreeItems.TableShapeTreeItem parent, string name, Eldeza.ModelsRepository.DataProvider.InstanceId? id, Prisarix.Common.InternationalSystemOfUnits.PositiveScalar? width, Eldeza.ModelsRepository.BasicData.TableView.ColumnDisplayMode displayMode)
		{
			string methodName = "Eldeza.TableView.Visualization.Implementation.ConcurrentTableViewItemsFactory.CreateColumnItem";
			global::System.Text.StringBuilder arguments = new global::System.Text.StringBuilder();
			// Each Append adds the parameter's type and name, then its ToString text, then a
			// space. For example, name "Total" and a display mode value Auto would add "string?
			// name = Total " and the matching mode text. A null id or width adds nothing after the
			// equals sign.
			arguments.Append($"Eldeza.TableView.Visualization.Implementation.TreeItems.TableShapeTreeItem parent = {parent} ");
			arguments.Append($"string? name = {name} ");
			arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId? id = {id} ");
			arguments.Append($"Prisarix.Common.InternationalSystemOfUnits.PositiveScalar? width = {width} ");
			arguments.Append($"Eldeza.ModelsRepository.BasicData.TableView.ColumnDisplayMode displayMode = {displayMode} ");
			_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
			global::System.Diagnostics.Stopwatch stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
			try
			{
				// Only the inner call is timed. Building the argument text and the entry log
				// happen before the stopwatch starts.
				var result = __item0.CreateColumnItem(parent, name, id, width, displayMode);
				stopwatch.Stop();
				// The result object itself is handed to the logger as ReturnValue, so how it
				// appears depends on the logger's formatting of that type.
				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
				return result;
			}
			catch (global::System.Exception __exception)
			{
				_logger.Warning("{MethodName} throws {@Exception}", methodName, __exception);
				throw;
			}
		}
		/// <summary>
		/// Forwards the group request, whose parent can be any ITableViewTreeItem, and returns the
		/// wrapped factory's result.
		/// </summary>
		public Eldeza.TableView.Visualization.Implementation.TreeItems.TableViewConsiderableGroupTreeItem CreateGroupItem(global::Eldeza.TableView.Visualization.TreeItems.ITableViewTreeItem parent, string name, Eldeza.ModelsRepository.DataProvider.InstanceId? id, bool groupUp, Eldeza.ModelsRepository.BasicData.TableView.InitialValueSettingMethod initialValueSettingMethod, int initialCounterValue, uint numberOfEmptyRowsBeforeSubGroups, uint numberOfEmptyRowsAfterSubGroups, Prisarix.Collections.WriteProtected.Constant.List.ConstantList<Eldeza.ModelsRepository.DataProvider.InstanceId>? columnsOrder)
		{
			string methodName = "Eldeza.TableView.Visualization.Implementation.ConcurrentTableViewItemsFactory.CreateGroupItem";
			global::System.Text.StringBuilder arguments = new global::System.Text.StringBuilder();
			arguments.Append($"Eldeza.TableView.Visualization.TreeItems.ITableViewTreeItem parent = {parent} ");
			arguments.Append($"string? name = {name} ");
			arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId? id = {id} ");
			// Value-type arguments print by their ToString. For example, groupUp true,
			// initialCounterValue 1 and numberOfEmptyRowsBeforeSubGroups 2 give "bool groupUp =
			// True int initialCounterValue = 1 uint numberOfEmptyRowsBeforeSubGroups = 2 ".
			arguments.Append($"bool groupUp = {groupUp} ");
			arguments.Append($"Eldeza.ModelsRepository.BasicData.TableView.InitialValueSettingMethod initialValueSettingMethod = {initialValueSettingMethod} ");
			arguments.Append($"int initialCounterValue = {initialCounterValue} ");
			arguments.Append($"uint numberOfEmptyRowsBeforeSubGroups = {numberOfEmptyRowsBeforeSubGroups} ");
			arguments.Append($"uint numberOfEmptyRowsAfterSubGroups = {numberOfEmptyRowsAfterSubGroups} ");
			// Interpolating the list writes whatever its ToString returns, not its elements one by
			// one. A null columnsOrder writes nothing.
			arguments.Append($"Prisarix.Collections.WriteProtected.Constant.List.ConstantList<Eldeza.ModelsRepository.DataProvider.InstanceId>? columnsOrder = {columnsOrder} ");
			_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
			global::System.Diagnostics.Stopwatch stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
			try
			{
				// All nine arguments pass through in declaration order. Their values are not
				// checked or changed by the wrapper.
				var result = __item0.CreateGroupItem(parent, name, id, groupUp, initialValueSettingMethod, initialCounterValue, numberOfEmptyRowsBeforeSubGroups, numberOfEmptyRowsAfterSubGroups, columnsOrder);
				stopwatch.Stop();
				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
				return result;
			}
			catch (global::System.Exception __exception)
			{
				_logger.Warning("{MethodName} throws {@Exception}", methodName, __exception);
				throw;
			}
		}
		/// <summary>
		/// Takes the same settings as CreateGroupItem but no name, and its parent must be a
		/// TableStructureTreeItem. The wrapper forwards all eight arguments unchanged.
		/// </summary>
		public Eldeza.TableView.Visualization.Implementation.TreeItems.TableViewContentControlGroupTreeItem CreateContentControlGroupItem(Eldeza.TableView.Visualization.Implementation.TreeItems.TableStructureTreeItem parent, Eldeza.ModelsRepository.DataProvider.InstanceId? id, bool groupUp, Eldeza.ModelsRepository.BasicData.TableView.InitialValueSettingMethod initialValueSettingMethod, int initialCounterValue, uint numberOfEmptyRowsBeforeSubGroups, uint numberOfEmptyRowsAfterSubGroups, Prisarix.Collections.WriteProtected.Constant.List.ConstantList<Eldeza.ModelsRepository.DataProvider.InstanceId>? columnsOrder)
		{
			string methodName = "Eldeza.TableView.Visualization.Implementation.ConcurrentTableViewItemsFactory.CreateContentControlGroupItem";
			global::System.Text.StringBuilder arguments = new global::System.Text.StringBuilder();
			arguments.Append($"Eldeza.TableView.Visualization.Implementation.TreeItems.TableStructureTreeItem parent = {parent} ");
			arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId? id = {id} ");
			arguments.Append($"bool groupUp = {groupUp} ");
			arguments.Append($"Eldeza.ModelsRepository.BasicData.TableView.InitialValueSettingMethod initialValueSettingMethod = {initialValueSettingMethod} ");
			arguments.Append($"int initialCounterValue = {initialCounterValue} ");
			arguments.Append($"uint numberOfEmptyRowsBeforeSubGroups = {numberOfEmptyRowsBeforeSubGroups} ");
			arguments.Append($"uint numberOfEmptyRowsAfterSubGroups = {numberOfEmptyRowsAfterSubGroups} ");
			arguments.Append($"Prisarix.Collections.WriteProtected.Constant.List.ConstantList<Eldeza.ModelsRepository.DataProvider.InstanceId>? columnsOrder = {columnsOrder} ");
			_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
			global::System.Diagnostics.Stopwatch stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
			try
			{
				// The wrapped factory decides the returned item. The wrapper only logs it and
				// returns it.
				var result = __item0.CreateContentControlGroupItem(parent, id, groupUp, initialValueSettingMethod, initialCounterValue, numberOfEmptyRowsBeforeSubGroups, numberOfEmptyRowsAfterSubGroups, columnsOrder);
				stopwatch.Stop();
				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
				return result;
			}
			catch (global::System.Exception __exception)
			{
				_logger.Warning("{MethodName} throws {@Exception}", methodName, __exception);
				throw;
			}
		}
		/// <summary>
		/// Forwards the reflection item request with its eleven arguments unchanged. Here columnId
		/// is required, while id may be null.
		/// </summary>
		public Eldeza.TableView.Visualization.Implementation.TreeItems.TableViewColumnReflectionTreeItem CreateReflectionItem(string name, System.Drawing.Bitmap columnIcon, Eldeza.ModelsRepository.DataProvider.InstanceId columnId, Eldeza.TableView.Visualization.Implementation.TreeItems.TableViewGroupReflectionTreeItem parent, Eldeza.ModelsRepository.DataProvider.InstanceId? id, Eldeza.TableView.TableViewReflectionMask mask, string defaultValueForAbsentProperties, Eldeza.ModelsRepository.BasicData.TableView.JoinType joinType, Eldeza.ModelsRepository.BasicData.TableView.SortingType sortingType, string separator, Eldeza.TableView.TableViewPostSummationMask postSummationMask)
		{
			string methodName = "Eldeza.TableView.Visualization.Implementation.ConcurrentTableViewItemsFactory.CreateReflectionItem";
			global::System.Text.StringBuilder arguments = new global::System.Text.StringBuilder();
			arguments.Append($"string name = {name} ");
			// A Bitmap has no ToString override of its own, so the logged text is its type name,
			// not any image content.
			arguments.Append($"System.Drawing.Bitmap columnIcon = {columnIcon} ");
			arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId columnId = {columnId} ");
			arguments.Append($"Eldeza.TableView.Visualization.Implementation.TreeItems.TableViewGroupReflectionTreeItem parent = {parent} ");
			arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId? id = {id} ");
			// Mask and post-summation values are logged through their ToString, so a flags value
			// appears as that type's own text form.
			arguments.Append($"Eldeza.TableView.TableViewReflectionMask? mask = {mask} ");
			arguments.Append($"string? defaultValueForAbsentProperties = {defaultValueForAbsentProperties} ");
			arguments.Append($"Eldeza.ModelsRepository.BasicData.TableView.JoinType joinType = {joinType} ");
			arguments.Append($"Eldeza.ModelsRepository.BasicData.TableView.SortingType sortingType = {sortingType} ");
			arguments.Append($"string? separator = {separator} ");
			arguments.Append($"Eldeza.TableView.TableViewPostSummationMask? postSummationMask = {postSummationMask} ");
			_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
			global::System.Diagnostics.Stopwatch stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
			try
			{
				// Argument order in the inner call matches the method signature exactly, including
				// parent after columnId.
				var result = __item0.CreateReflectionItem(name, columnIcon, columnId, parent, id, mask, defaultValueForAbsentProperties, joinType, sortingType, separator, postSummationMask);
				stopwatch.Stop();
				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
				return result;
			}
			catch (global::System.Exception __exception)
			{
				_logger.Warning("{MethodName} throws {@Exception}", methodName, __exception);
				throw;
			}
		}
		/// <summary>
		/// Forwards a filter item request. The entry log lists parent, id and name in signature
		/// order.
		/// </summary>
		public Eldeza.TableView.Visualization.Implementation.TreeItems.TableViewFilterTreeItem CreateFilterItem(global::Eldeza.TableView.Visualization.TreeItems.ITableViewTreeItem parent, Eldeza.ModelsRepository.DataProvider.InstanceId? id, string name)
		{
			string methodName = "Eldeza.TableView.Visualization.Implementation.ConcurrentTableViewItemsFactory.CreateFilterItem";
			global::System.Text.StringBuilder arguments = new global::System.Text.StringBuilder();
			arguments.Append($"Eldeza.TableView.Visualization.TreeItems.ITableViewTreeItem parent = {parent} ");
			arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId? id = {id} ");
			arguments.Append($"string? name = {name} ");
			_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
			global::System.Diagnostics.Stopwatch stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
			try
			{
				// No validation happens in the wrapper, so a null parent or name reaches the
				// wrapped factory as given.
				var result = __item0.CreateFilterItem(parent, id, name);
				stopwatch.Stop();
				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
				return result;
			}
			catch (global::System.Exception __exception)
			{
				_logger.Warning("{MethodName} throws {@Exception}", methodName, __exception);
				throw;
			}
		}
		/// <summary>
		/// Forwards a family filter request for a filter item parent, with condition and both
		/// location values passed through unchanged.
		/// </summary>
		public Eldeza.TableView.Visualization.Implementation.TreeItems.TableViewFamilyFilterTreeItem CreateFamilyFilterItem(Eldeza.ModelsRepository.BasicData.IFamilyFacadeData facadeData, Eldeza.TableView.Visualization.Implementation.TreeItems.TableViewFilterTreeItem parent, Eldeza.ModelsRepository.BasicData.FilterByFamilyCondition condition, Eldeza.ModelsRepository.DataProvider.FamilyLocationInHierarchy familyLocation, Eldeza.ModelsRepository.DataProvider.AbsenceFamilyLocation absenceFamilyLocation, Eldeza.ModelsRepository.DataProvider.InstanceId? id)
		{
			string methodName = "Eldeza.TableView.Visualization.Implementation.ConcurrentTableViewItemsFactory.CreateFamilyFilterItem";
			global::System.Text.StringBuilder arguments = new global::System.Text.StringBuilder();
			arguments.Append($"Eldeza.ModelsRepository.BasicData.IFamilyFacadeData facadeData = {facadeData} ");
			arguments.Append($"Eldeza.TableView.Visualization.Implementation.TreeItems.TableViewFilterTreeItem parent = {parent} ");
			arguments.Append($"Eldeza.ModelsRepository.BasicData.FilterByFamilyCondition condition = {condition} ");
			arguments.Append($"Eldeza.ModelsRepository.DataProvider.FamilyLocationInHierarchy familyLocation = {familyLocation} ");
			// Every argument is written to the Debug log on every call, so each value's ToString
			// runs even when the call succeeds.
			arguments.Append($"Eldeza.ModelsRepository.DataProvider.AbsenceFamilyLocation absenceFamilyLocation = {absenceFamilyLocation} ");
			arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId? id = {id} ");
			_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
			global::System.Diagnostics.Stopwatch stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
			try
			{
				// The family filter item returned here can serve as the parent for
				// CreatePropertyFilterItem.
				var result = __item0.CreateFamilyFilterItem(facadeData, parent, condition, familyLocation, absenceFamilyLocation, id);
				stopwatch.Stop();
				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
				return result;
			}
			catch (global::System.Exception __exception)
			{
				_logger.Warning("{MethodName} throws {@Exception}", methodName, __exception);
				throw;
			}
		}
		/// <summary>
		/// Forwards a property filter request whose parent must be a family filter item, so family
		/// filters are created before their property filters.
		/// </summary>
		public Eldeza.TableView.Visualization.Implementation.TreeItems.TableViewPropertyFilterTreeItem CreatePropertyFilterItem(Eldeza.ModelsRepository.BasicData.IPropertyData propertyData, Eldeza.TableView.Visualization.Implementation.TreeItems.TableViewFamilyFilterTreeItem parent, Eldeza.TableView.TableViewPropertyFilterExpression expression)
		{
			string methodName = "Eldeza.TableView.Visualization.Implementation.ConcurrentTableViewItemsFactory.CreatePropertyFilterItem";
			global::System.Text.StringBuilder arguments = new global::System.Text.StringBuilder();
			arguments.Append($"Eldeza.ModelsRepository.BasicData.IPropertyData propertyData = {propertyData} ");
			arguments.Append($"Eldeza.TableView.Visualization.Implementation.TreeItems.TableViewFamilyFilterTreeItem parent = {parent} ");
			// A null expression writes nothing after the equals sign in the logged argument line.
			arguments.Append($"Eldeza.TableView.TableViewPropertyFilterExpression? expression = {expression} ");
			_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
			global::System.Diagnostics.Stopwatch stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
			try
			{
				var result = __item0.CreatePropertyFilterItem(propertyData, parent, expression);
				stopwatch.Stop();
				// The elapsed value counts whole milliseconds of the inner call only. A call under
				// one millisecond is logged as 0.
				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
				return result;
			}
			catch (global::System.Exception __exception)
			{
				_logger.Warning("{MethodName} throws {@Exception}", methodName, __exception);
				// The exception is logged once here and rethrown unchanged, so callers still
				// receive the original error.
				throw;
			}
		}
	}
}
