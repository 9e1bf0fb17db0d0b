/*
 * Wraps one repository object that serves both the client and server repository interfaces and
 * forwards every call to it unchanged, surrounding each call with debug logging and timing. Each
 * public member follows the same path: log a fixed method name on entry, start a Stopwatch, call
 * the wrapped object, stop the watch, log the returned value with the elapsed milliseconds, then
 * return that value. If the wrapped call throws, the exception is logged as a warning and rethrown
 * as is, so callers get the same exception they would without the wrapper. The two interface
 * fields hold the same object, and apart from the logger this wrapper keeps no state and adds no
 * caching or locking, so any concurrency behaviour comes from the wrapped object alone.
 */
using System;
using System.Collections.Immutable;
using System.Text;
using System.Diagnostics;
using Prisarix.Common.Logging;
using Prisarix.Common.Guard;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataCache.VentilationErrors;
using Eldeza.ModelsRepository.DataCache.ProductCyclicDependencies;
using Eldeza.ModelsRepository.DataCache.FamilyExclusivityViolation;
using Eldeza.ModelsRepository.DataCache.ModelIdViolations;
using Eldeza.ModelsRepository.DataProviderAccess;
using Eldeza.ModelsRepository.DataCache.OldFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.DataCache.ViewReferences.CyclicDependencies;
using Eldeza.ModelsRepository.DataCache.Documentation;
using Eldeza.ModelsRepository.DataCache.Tables;
using Eldeza.ModelsRepository.DataCache.Equipment;



namespace Eldeza.ModelsRepository.DataCache.Implementation
{
#line default




  /// <summary>
  /// When stepping in a debugger, these wrapper bodies are stepped over, so Step Into on a call
  /// here lands in the wrapped repository's method rather than in the logging code.
  /// </summary>
  [DebuggerStepThroughAttribute]
  [InterceptorProxyClassAttribute]
  internal sealed class CallLoggerForConcurrentClientRepository : IConcurrentClientRepository, IConcurrentServerRepository
  {
    /// <summary>
    /// Holds the constructor's object cast to the client interface; every data getter below
    /// forwards through this field.
    /// </summary>
    private readonly IConcurrentClientRepository __item0;
    /// <summary>
    /// Holds the same object as __item0, seen through the server interface; only the explicitly
    /// implemented RepositoryId property reads it.
    /// </summary>
    private readonly IConcurrentServerRepository __item1;
    /// <summary>
    /// Shared by every member for the entry line, the return line and the failure warning.
    /// </summary>
    private readonly ILogger _logger;

    /// <summary>
    /// The target is taken as object rather than as either interface, so one instance can be cast
    /// to both. It must implement both IConcurrentClientRepository and IConcurrentServerRepository,
    /// because each explicit cast below throws InvalidCastException otherwise. That makes
    /// construction fail, rather than the first forwarded call.
    /// </summary>
    internal CallLoggerForConcurrentClientRepository(object __value, ILogger logger)
    {
      // These checks run before the casts. Casting a null reference to an interface succeeds and
      // yields null, so without this check a null target would pass both casts and only fail on
      // the first forwarded call.
      Guard.ThrowIf.Argument.IsNull(__value, "__value");
      Guard.ThrowIf.Argument.IsNull(logger, "logger");
      _logger=logger;

      // The cast is done once here rather than on each call, so the forwarding methods do no type
      // checks of their own.
      __item0=(IConcurrentClientRepository)__value;
      // The same reference is cast a second time, so both fields point at one underlying
      // repository and nothing here creates a second instance.
      __item1=(IConcurrentServerRepository)__value;
    }



    /// <summary>
    /// Serves as the pattern for every getter below: entry log, timed forward through __item0,
    /// return log, or warning and rethrow on failure.
    /// </summary>
    public IProjectData GetProductsData()
    {
      // The logged name is a fixed literal naming the wrapped implementation type, not this
      // wrapper, and it is not read by reflection. If the target class or method is renamed, log
      // entries keep showing the old name until this string is edited.
      string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentClientRepository.GetProductsData";
      // The method takes no parameters, so nothing is ever appended and the Arguments placeholder
      // carries no values.
      StringBuilder arguments = new StringBuilder();
      // Entry is logged before the Stopwatch starts, so the time spent writing this line is not
      // counted in the elapsed figure.
      _logger.Debug(
      "{MethodName} is called {Arguments}",methodName,arguments.ToString());
      // StartNew creates and starts the watch in one step, so its reading covers only the
      // forwarded call up to the Stop below.
      Stopwatch watch = Stopwatch.StartNew();


      // The try spans both the forwarded call and the return log, so an exception raised while
      // writing the return line is also logged as a warning and rethrown.
      try
      {

        // Whatever the wrapped object returns, including null, is passed back; this wrapper does
        // no check on the result.
        IProjectData result=__item0.GetProductsData();

        // The watch is stopped before logging, so the figure excludes the logger's own work.
        watch.Stop();
        // ElapsedMilliseconds is a whole-number long that drops the fraction, so a call taking 0.9
        // ms logs 0 and one taking 12.7 ms logs 12. The result object goes to the logger as is,
        // and how it is rendered is up to the logger.
        _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms",methodName,result,watch.ElapsedMilliseconds);
        return result;
      }
      catch (Exception e)
      {
        // On failure no elapsed time is logged and the watch is left running. The warning level
        // sets failures apart from the debug-level entry and return lines. In message-template
        // loggers, the @ prefix asks for the exception to be captured as a structured object
        // rather than as text.
        _logger.Warning("{MethodName} throws {@Exception}",methodName,e);
        // A bare throw rethrows the same exception object and keeps its original stack trace, so
        // outer handlers can still see where inside the repository it began.
        throw;
      }




    }



    /// <summary>
    /// Same wrap-and-forward path as GetProductsData, here for template products; only the result
    /// type differs.
    /// </summary>
    public ITemplateProductsData GetTemplateProductsData()
    {
      // Nothing at compile time ties this literal to the method. If the two drift apart, searching
      // the logs by the real method name misses these entries.
      string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentClientRepository.GetTemplateProductsData";
      StringBuilder arguments = new StringBuilder();
      _logger.Debug(
      "{MethodName} is called {Arguments}",methodName,arguments.ToString());
      Stopwatch watch = Stopwatch.StartNew();


      try
      {

        // Forwards through the client interface field; the server field is never used by data
        // getters.
        ITemplateProductsData result=__item0.GetTemplateProductsData();

        watch.Stop();
        // The return value and the timing go into one structured entry, so a slow call and what it
        // returned can be matched without correlating separate lines.
        _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms",methodName,result,watch.ElapsedMilliseconds);
        return result;
      }
      catch (Exception e)
      {
        _logger.Warning("{MethodName} throws {@Exception}",methodName,e);
        throw;
      }




    }



    /// <summary>
    /// Returns family facade data from the wrapped repository; this wrapper neither filters nor
    /// reorders it.
    /// </summary>
    public IProjectFamilyFacadesData GetFamiliesData()
    {
      string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentClientRepository.GetFamiliesData";
      StringBuilder arguments = new StringBuilder();
      _logger.Debug(
      "{MethodName} is called {Arguments}",methodName,arguments.ToString());
      Stopwatch watch = Stopwatch.StartNew();


      try
      {

        // Each call reaches the wrapped repository anew, because nothing is cached here. Two calls
        // produce two entry lines, two return lines and two forwarded requests.
        IProjectFamilyFacadesData result=__item0.GetFamiliesData();

        watch.Stop();
        _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms",methodName,result,watch.ElapsedMilliseconds);
        return result;
      }
      catch (Exception e)
      {
        _logger.Warning("{MethodName} throws {@Exception}",methodName,e);
        throw;
      }




    }



    /// <summary>
    /// Forwards the VCS data request. An exception from the wrapped repository reaches the caller
    /// after one warning is logged, with no retry and no fallback value.
    /// </summary>
    public IVCSData GetVCSData()
    {
      string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentClientRepository.GetVCSData";
      StringBuilder arguments = new StringBuilder();
      // The entry line is written even when the call later fails, so a failure in the log shows as
      // an entry line followed by a warning with no return line.
      _logger.Debug(
      "{MethodName} is called {Arguments}",methodName,arguments.ToString());
      Stopwatch watch = Stopwatch.StartNew();


      try
      {

        // Any thread-safety of this call rests on the wrapped object, since the wrapper adds no
        // locking and only reads its readonly fields.
        IVCSData result=__item0.GetVCSData();

        watch.Stop();
        _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms",methodName,result,watch.ElapsedMilliseconds);
        return result;
      }
      catch (Exception e)
      {
        _logger.Warning("{MethodName} throws {@Exception}",methodName,e);
        throw;
      }




    }



    /// <summary>
    /// Like the others, this method returns exactly the instance the wrapped repository produced,
    /// so later reads on the result reflect that object, not a snapshot taken here.
    /// </summary>
    public IVCSLocalChangesData GetVCSLocalChangesData()
    {
      string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentClientRepository.GetVCSLocalChangesData";
      StringBuilder arguments = new StringBuilder();
      _logger.Debug(
      "{MethodName} is called {Arguments}",methodName,arguments.ToString());
      Stopwatch watch = Stopwatch.StartNew();


      try
      {

        IVCSLocalChangesData result=__item0.GetVCSLocalChangesData();

        watch.Stop();
        // Elapsed time here covers only the forwarded call. For example, 40 ms spent in the
        // repository and 2 ms writing the entry line logs 40.
        _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms",methodName,result,watch.ElapsedMilliseconds);
        return result;
      }
      catch (Exception e)
      {
        _logger.Warning("{MethodName} throws {@Exception}",methodName,e);
        throw;
      }




    }



    /// <summary>
    /// Forwards the exclusivity violation query; the wrapper decides nothing about what counts as a
    /// violation.
    /// </summary>
    public IProjectFamilyExclusivityViolationData GetExclusivityViolationData()
    {
      string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentClientRepository.GetExclusivityViolationData";
      StringBuilder arguments = new StringBuilder();
      _logger.Debug(
      "{MethodName} is called {Arguments}",methodName,arguments.ToString());
      Stopwatch watch = Stopwatch.StartNew();


      try
      {

        // A null from the wrapped repository is logged as the return value and handed back as is.
        IProjectFamilyExclusivityViolationData result=__item0.GetExclusivityViolationData();

        watch.Stop();
        _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms",methodName,result,watch.ElapsedMilliseconds);
        return result;
      }
      catch (Exception e)
      {
        // The warning uses the same method-name literal as the entry line, so a failure can be
        // tied to its entry by that name.
        _logger.Warning("{MethodName} throws {@Exception}",methodName,e);
        throw;
      }




    }



    /// <summary>
    /// Forwards the product cyclic dependency query unchanged through the client interface.
    /// </summary>
    public IProjectProductCyclicDependenciesData GetCyclicDependenciesData()
    {
      string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentClientRepository.GetCyclicDependenciesData";
      StringBuilder arguments = new StringBuilder();
      _logger.Debug(
      "{MethodName} is called {Arguments}",methodName,arguments.ToString());
      Stopwatch watch = Stopwatch.StartNew();


      try
      {

        IProjectProductCyclicDependenciesData result=__item0.GetCyclicDependenciesData();

        watch.Stop();
        // The logger receives the result object itself. If the logger renders it, that rendering
        // happens while the caller is still waiting, after the watch has been stopped.
        _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms",methodName,result,watch.ElapsedMilliseconds);
        return result;
      }
      catch (Exception e)
      {
        _logger.Warning("{MethodName} throws {@Exception}",methodName,e);
        throw;
      }




    }



    /// <summary>
    /// Forwards the view clip reference cyclic dependency query; it follows the same timed path as
    /// the getters above.
    /// </summary>
    public IProjectViewClipReferenceCyclicDependenciesData GetViewClipReferenceCyclicDependenciesData()
    {
      string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentClientRepository.GetViewClipReferenceCyclicDependenciesData";
      StringBuilder arguments = new StringBuilder();
      _logger.Debug(
      "{MethodName} is called {Arguments}",methodName,arguments.ToString());
      Stopwatch watch = Stopwatch.StartNew();


      try
      {

        IProjectViewClipReferenceCyclicDependenciesData result=__item0.GetViewClipReferenceCyclicDependenciesData();

        watch.Stop();
        _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms",methodName,result,watch.ElapsedMilliseconds);
        return result;
      }
      catch (Exception e)
      {
        // A failure is reported at warning level once per call. A caller that catches and retries
        // causes one warning for each failed attempt.
        _logger.Warning("{MethodName} throws {@Exception}",methodName,e);
        throw;
      }




    }



    /// <summary>
    /// Forwards the unique id violation query with no arguments of its own, so the entry line again
    /// carries no argument values.
    /// </summary>
    public IProjectUniqueIdViolationsData GetUniqueIdViolationsData()
    {
      string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentClientRepository.GetUniqueIdViolationsData";
      StringBuilder arguments = new StringBuilder();
      _logger.Debug(
      "{MethodName} is called {Arguments}",methodName,arguments.ToString());
      Stopwatch watch = Stopwatch.StartNew();


      try
      {

        // The call runs on the caller's thread; the wrapper starts no task and does no
        // asynchronous hand-off.
        IProjectUniqueIdViolationsData result=__item0.GetUniqueIdViolationsData();

        watch.Stop();
        _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms",methodName,result,watch.ElapsedMilliseconds);
        return result;
      }
      catch (Exception e)
      {
        _logger.Warning("{MethodName} throws {@Exception}",methodName,e);
        throw;
      }




    }



    /// <summary>
    /// Forwards the ventilation system error query through the client interface.
    /// </summary>
    public IProjectVentilationErrorsData GetVentilationSystemErrorsData()
    {
      string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentClientRepository.GetVentilationSystemErrorsData";
      StringBuilder arguments = new StringBuilder();
      _logger.Debug(
      "{MethodName} is called {Arguments}",methodName,arguments.ToString());
      Stopwatch watch = Stopwatch.StartNew();


      try
      {

        IProjectVentilationErrorsData result=__item0.GetVentilationSystemErrorsData();

        watch.Stop();
        _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms",methodName,result,watch.ElapsedMilliseconds);
        return result;
      }
      catch (Exception e)
      {
        // The rethrow below follows this warning, so the exception is always logged before the
        // caller's own handler sees it.
        _logger.Warning("{MethodName} throws {@Exception}",methodName,e);
        throw;
      }




    }



    /// <summary>
    /// The five option-data getters starting here differ only in result type and in the name they
    /// log; each forwards to the matching client method.
    /// </summary>
    public IProductsWithRoomOptionData GetProductsWithRoomOptionData()
    {
      string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentClientRepository.GetProductsWithRoomOptionData";
      StringBuilder arguments = new StringBuilder();
      _logger.Debug(
      "{MethodName} is called {Arguments}",methodName,arguments.ToString());
      Stopwatch watch = Stopwatch.StartNew();


      try
      {

        // Room option data comes back from the wrapped repository untouched.
        IProductsWithRoomOptionData result=__item0.GetProductsWithRoomOptionData();

        watch.Stop();
        _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms",methodName,result,watch.ElapsedMilliseconds);
        return result;
      }
      catch (Exception e)
      {
        _logger.Warning("{MethodName} throws {@Exception}",methodName,e);
        throw;
      }




    }

    /// <summary>
    /// Level option data; same timed forwarding path.
    /// </summary>
    public IProductsWithLevelOptionData GetProductsWithLevelOptionData()
    {
      string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentClientRepository.GetProductsWithLevelOptionData";
      StringBuilder arguments = new StringBuilder();
      _logger.Debug(
      "{MethodName} is called {Arguments}",methodName,arguments.ToString());
      Stopwatch watch = Stopwatch.StartNew();


      try
      {

        // An exception thrown here skips the Stop and return-log lines and goes straight to the
        // catch block.
        IProductsWithLevelOptionData result=__item0.GetProductsWithLevelOptionData();

        watch.Stop();
        _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms",methodName,result,watch.ElapsedMilliseconds);
        return result;
      }
      catch (Exception e)
      {
        _logger.Warning("{MethodName} throws {@Exception}",methodName,e);
        throw;
      }




    }

    /// <summary>
    /// Building option data; same timed forwarding path.
    /// </summary>
    public IProductsWithBuildingOptionData GetProductsWithBuildingOptionData()
    {
      string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentClientRepository.GetProductsWithBuildingOptionData";
      StringBuilder arguments = new StringBuilder();
      _logger.Debug(
      "{MethodName} is called {Arguments}",methodName,arguments.ToString());
      Stopwatch watch = Stopwatch.StartNew();


      try
      {

        // Building option data comes back from the wrapped repository untouched.
        IProductsWithBuildingOptionData result=__item0.GetProductsWithBuildingOptionData();

        watch.Stop();
        _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms",methodName,result,watch.ElapsedMilliseconds);
        return result;
      }
      catch (Exception e)
      {
        _logger.Warning("{MethodName} throws {@Exception}",methodName,e);
        throw;
      }




    }



    /// <summary>
    /// System option data; same timed forwarding path.
    /// </summary>
    public IProductsWithSystemOptionData GetProductsWithSystemOptionData()
    {
      string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentClientRepository.GetProductsWithSystemOptionData";
      StringBuilder arguments = new StringBuilder();
      _logger.Debug(
      "{MethodName} is called {Arguments}",methodName,arguments.ToString());
      Stopwatch watch = Stopwatch.StartNew();


      try
      {

        IProductsWithSystemOptionData result=__item0.GetProductsWithSystemOptionData();

        watch.Stop();
        // When debug output is filtered out, this line and the entry line produce nothing, but the
        // Stopwatch and the argument builder are still created on every call.
        _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms",methodName,result,watch.ElapsedMilliseconds);
        return result;
      }
      catch (Exception e)
      {
        _logger.Warning("{MethodName} throws {@Exception}",methodName,e);
        throw;
      }




    }



    /// <summary>
    /// Connection point option data, closing the run of option getters.
    /// </summary>
    public IProductsWithConnectionPointOptionData GetProductsWithConnectionPointOptionData()
    {
      string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentClientRepository.GetProductsWithConnectionPointOptionData";
      StringBuilder arguments = new StringBuilder();
      _logger.Debug(
      "{MethodName} is called {Arguments}",methodName,arguments.ToString());
      Stopwatch watch = Stopwatch.StartNew();


      try
      {

        // The wrapper adds no validation of connection point data; callers see whatever the
        // wrapped repository builds.
        IProductsWithConnectionPointOptionData result=__item0.GetProductsWithConnectionPointOptionData();

        watch.Stop();
        _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms",methodName,result,watch.ElapsedMilliseconds);
        return result;
      }
      catch (Exception e)
      {
        _logger.Warning("{MethodName} throws {@Exception}",methodName,e);
        throw;
      }




    }



    /// <summary>
    /// Forwards the table view profile option query through the client interface.
    /// </summary>
    public IProductsWithTableViewProfileOptionData GetProductsWithTableViewProfileOptionData()
    {
      string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentClientRepository.GetProductsWithTableViewProfileOptionData";
      StringBuilder arguments = new StringBuilder();
      _logger.Debug(
      "{MethodName} is called {Arguments}",methodName,arguments.ToString());
      Stopwatch watch = Stopwatch.StartNew();


      try
      {

        IProductsWithTableViewProfileOptionData result=__item0.GetProductsWithTableViewProfileOptionData();

        watch.Stop();
        _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms",methodName,result,watch.ElapsedMilliseconds);
        return result;
      }
      catch (Exception e)
      {
        _logger.Warning("{MethodName} throws {@Exception}",methodName,e);
        throw;
      }




    }



    /// <summary>
    /// Forwards the DWG view template option query through the client interface.
    /// </summary>
    public IProductsWithDwgViewTemplateOptionData GetProductsWithDwgViewTemplateOptionData()
    {
      string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentClientRepository.GetProductsWithDwgViewTemplateOptionData";
      StringBuilder arguments = new StringBuilder();
      _logger.Debug(
      "{MethodName} is called {Arguments}",methodName,arguments.ToString());
      Stopwatch watch = Stopwatch.StartNew();


      try
      {

        IProductsWithDwgViewTemplateOptionData result=__item0.GetProductsWithDwgViewTemplateOptionData();

        watch.Stop();
        _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms",methodName,result,watch.ElapsedMilliseconds);
        return result;
      }
      catch (Exception e)
      {
        _logger.Warning("{MethodName} throws {@Exception}",methodName,e);
        throw;
      }




    }



    /// <summary>
    /// Forwards the IFC mapping profile query; unlike the option getters its logged name has no
    /// Option in it, and the literal follows the method name exactly.
    /// </summary>
    public IProductsWithIfcMappingProfileData GetProductsWithIfcMappingProfileData()
    {
      string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentClientRepository.GetProductsWithIfcMappingProfileData";
      StringBuilder arguments = new StringBuilder();
      _logger.Debug(
      "{MethodName} is called {Arguments}",methodName,arguments.ToString());
      Stopwatch watch = Stopwatch.StartNew();


      try
      {

        IProductsWithIfcMappingProfileData result=__item0.GetProductsWithIfcMappingProfileData();

        watch.Stop();
        _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms",methodName,result,watch.ElapsedMilliseconds);
        return result;
      }
      catch (Exception e)
      {
        _logger.Warning("{MethodName} throws {@Exception}",methodName,e);
        throw;
      }




    }



    /// <summary>
    /// Forwards the parametric graphic products query through the client interface.
    /// </summary>
    public IParametricGraphicProductsData GetParametricGraphicProductsData()
    {
      string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentClientRepository.GetParametricGraphicProductsData";
      StringBuilder arguments = new StringBuilder();
      _logger.Debug(
      "{MethodName} is called {Arguments}",methodName,arguments.ToString());
      Stopwatch watch = Stopwatch.StartNew();


      try
      {

        IParametricGraphicProductsData result=__item0.GetParametricGraphicProductsData();

        watch.Stop();
        _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms",methodName,result,watch.ElapsedMilliseconds);
        return result;
      }
      catch (Exception e)
      {
        _logger.Warning("{MethodName} throws {@Exception}",methodName,e);
        throw;
      }




    }



    /// <summary>
    /// Returns a concrete type rather than an interface. The wrapper only passes it along and never
    /// reads its contents.
    /// </summary>
    public ProductsWithOldFamilies GetProductsWithOldFamilies()
    {
      string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentClientRepository.GetProductsWithOldFamilies";
      StringBuilder arguments = new StringBuilder();
      _logger.Debug(
      "{MethodName} is called {Arguments}",methodName,arguments.ToString());
      Stopwatch watch = Stopwatch.StartNew();


      try
      {

        ProductsWithOldFamilies result=__item0.GetProductsWithOldFamilies();

        watch.Stop();
        _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms",methodName,result,watch.ElapsedMilliseconds);
        return result;
      }
      catch (Exception e)
      {
        _logger.Warning("{MethodName} throws {@Exception}",methodName,e);
        throw;
      }




    }



    /// <summary>
    /// Forwards the query for products with several static graphic families; the method name and
    /// the result type name differ slightly, so log searches must use the method name.
    /// </summary>
    public IProductsWithMultipleStaticGraphicFamiliesData GetProductsWithMultipleStaticGraphicFamilies()
    {
      string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentClientRepository.GetProductsWithMultipleStaticGraphicFamilies";
      StringBuilder arguments = new StringBuilder();
      _logger.Debug(
      "{MethodName} is called {Arguments}",methodName,arguments.ToString());
      Stopwatch watch = Stopwatch.StartNew();


      try
      {

        IProductsWithMultipleStaticGraphicFamiliesData result=__item0.GetProductsWithMultipleStaticGraphicFamilies();

        watch.Stop();
        _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms",methodName,result,watch.ElapsedMilliseconds);
        return result;
      }
      catch (Exception e)
      {
        _logger.Warning("{MethodName} throws {@Exception}",methodName,e);
        throw;
      }




    }



    /// <summary>
    /// Forwards the query for products with several ventilation families, mirroring the static
    /// graphic variant above.
    /// </summary>
    public IProductsWithMultipleVentilationFamiliesData GetProductsWithMultipleVentilationFamilies()
    {
      string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentClientRepository.GetProductsWithMultipleVentilationFamilies";
      StringBuilder arguments = new StringBuilder();
      _logger.Debug(
      "{MethodName} is called {Arguments}",methodName,arguments.ToString());
      Stopwatch watch = Stopwatch.StartNew();


      try
      {

        IProductsWithMultipleVentilationFamiliesData result=__item0.GetProductsWithMultipleVentilationFamilies();

        watch.Stop();
        _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms",methodName,result,watch.ElapsedMilliseconds);
        return result;
      }
      catch (Exception e)
      {
        _logger.Warning("{MethodName} throws {@Exception}",methodName,e);
        throw;
      }




    }



    /// <summary>
    /// Forwards the deprecated products query; the result is a concrete type passed back without
    /// inspection.
    /// </summary>
    public DeprecatedProductsData GetDeprecatedProductsData()
    {
      string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentClientRepository.GetDeprecatedProductsData";
      StringBuilder arguments = new StringBuilder();
      _logger.Debug(
      "{MethodName} is called {Arguments}",methodName,arguments.ToString());
      Stopwatch watch = Stopwatch.StartNew();


      try
      {

        DeprecatedProductsData result=__item0.GetDeprecatedProductsData();

        watch.Stop();
        _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms",methodName,result,watch.ElapsedMilliseconds);
        return result;
      }
      catch (Exception e)
      {
        _logger.Warning("{MethodName} throws {@Exception}",methodName,e);
        throw;
      }




    }



    /// <summary>
    /// T is passed straight through to the wrapped repository under the same constraint. The logged
    /// name leaves T out, so calls for different family facade types log identical method names and
    /// can only be told apart by their returned values.
    /// </summary>
    public IStandardProductsData GetStandardProductsWithFamilyData<T>()
      where T:class, IPredefinedFamilyFacade
    {
      string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentClientRepository.GetStandardProductsWithFamilyData";
      StringBuilder arguments = new StringBuilder();
      _logger.Debug(
      "{MethodName} is called {Arguments}",methodName,arguments.ToString());
      Stopwatch watch = Stopwatch.StartNew();


      try
      {

        // Here the type argument is the only thing the caller supplies, yet it never reaches the
        // log.
        IStandardProductsData result=__item0.GetStandardProductsWithFamilyData<T>();

        watch.Stop();
        _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms",methodName,result,watch.ElapsedMilliseconds);
        return result;
      }
      catch (Exception e)
      {
        _logger.Warning("{MethodName} throws {@Exception}",methodName,e);
        throw;
      }




    }



    /// <summary>
    /// Forwards the outdated linear volume query through the client interface.
    /// </summary>
    public ProjectOutdatedLinearVolumeData GetProjectOutdatedLinearVolumeData()
    {
      string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentClientRepository.GetProjectOutdatedLinearVolumeData";
      StringBuilder arguments = new StringBuilder();
      _logger.Debug(
      "{MethodName} is called {Arguments}",methodName,arguments.ToString());
      Stopwatch watch = Stopwatch.StartNew();


      try
      {

        ProjectOutdatedLinearVolumeData result=__item0.GetProjectOutdatedLinearVolumeData();

        watch.Stop();
        _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms",methodName,result,watch.ElapsedMilliseconds);
        return result;
      }
      catch (Exception e)
      {
        _logger.Warning("{MethodName} throws {@Exception}",methodName,e);
        throw;
      }




    }



    /// <summary>
    /// Forwards the query for product instances shown on a view with several DWG view layouts.
    /// </summary>
    public ProductInstancesOnViewWithMultipleDwgViewLayouts GetProductInstancesOnViewWithMultipleDwgViewLayouts()
    {
      string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentClientRepository.GetProductInstancesOnViewWithMultipleDwgViewLayouts";
      StringBuilder arguments = new StringBuilder();
      _logger.Debug(
      "{MethodName} is called {Arguments}",methodName,arguments.ToString());
      Stopwatch watch = Stopwatch.StartNew();


      try
      {

        ProductInstancesOnViewWithMultipleDwgViewLayouts result=__item0.GetProductInstancesOnViewWithMultipleDwgViewLayouts();

        watch.Stop();
        _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms",methodName,result,watch.ElapsedMilliseconds);
        return result;
      }
      catch (Exception e)
      {
        _logger.Warning("{MethodName} throws {@Exception}",methodName,e);
        throw;
      }




    }



    /// <summary>
    /// Forwards the outdated leader template query through the client interface.
    /// </summary>
    public IProjectOutdatedLeaderTemplatesData GetProjectOutdatedLeaderTemplatesData()
    {
      string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentClientRepository.GetProjectOutdatedLeaderTemplatesData";
      StringBuilder arguments = new StringBuilder();
      _logger.Debug(
      "{MethodName} is called {Arguments}",methodName,arguments.ToString());
      Stopwatch watch = Stopwatch.StartNew();


      try
      {

        IProjectOutdatedLeaderTemplatesData result=__item0.GetProjectOutdatedLeaderTemplatesData();

        watch.Stop();
        _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms",methodName,result,watch.ElapsedMilliseconds);
        return result;
      }
      catch (Exception e)
      {
        _logger.Warning("{MethodName} throws {@Exception}",methodName,e);
        throw;
      }




    }



    /// <summary>
    /// Forwards the IFC model aggregating products query through the client interface.
    /// </summary>
    public IIfcModelAggregatingProductsData GetIfcModelAggregatingProductsData()
    {
      string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentClientRepository.GetIfcModelAggregatingProductsData";
      StringBuilder arguments = new StringBuilder();
      _logger.Debug(
      "{MethodName} is called {Arguments}",methodName,arguments.ToString());
      Stopwatch watch = Stopwatch.StartNew();


      try
      {

        IIfcModelAggregatingProductsData result=__item0.GetIfcModelAggregatingProductsData();

        watch.Stop();
        _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms",methodName,result,watch.ElapsedMilliseconds);
        return result;
      }
      catch (Exception e)
      {
        _logger.Warning("{MethodName} throws {@Exception}",methodName,e);
        throw;
      }




    }



    /// <summary>
    /// Forwards the documentation set query; the next method covers the marks on those sets
    /// separately.
    /// </summary>
    public ProjectDocumentationSetsData GetProjectDocumentationSetsData()
    {
      string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentClientRepository.GetProjectDocumentationSetsData";
      StringBuilder arguments = new StringBuilder();
      _logger.Debug(
      "{MethodName} is called {Arguments}",methodName,arguments.ToString());
      Stopwatch watch = Stopwatch.StartNew();


      try
      {

        ProjectDocumentationSetsData result=__item0.GetProjectDocumentationSetsData();

        watch.Stop();
        _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms",methodName,result,watch.ElapsedMilliseconds);
        return result;
      }
      catch (Exception e)
      {
        _logger.Warning("{MethodName} throws {@Exception}",methodName,e);
        throw;
      }




    }



    /// <summary>
    /// Forwards the documentation set marks query, which the wrapper keeps independent of
    /// GetProjectDocumentationSetsData; no order between the two calls is required here.
    /// </summary>
    public ProjectDocumentationSetMarksData GetProjectDocumentationSetMarksData()
    {
      string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentClientRepository.GetProjectDocumentationSetMarksData";
      StringBuilder arguments = new StringBuilder();
      _logger.Debug(
      "{MethodName} is called {Arguments}",methodName,arguments.ToString());
      Stopwatch watch = Stopwatch.StartNew();


      try
      {

        ProjectDocumentationSetMarksData result=__item0.GetProjectDocumentationSetMarksData();

        watch.Stop();
        _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms",methodName,result,watch.ElapsedMilliseconds);
        return result;
      }
      catch (Exception e)
      {
        _logger.Warning("{MethodName} throws {@Exception}",methodName,e);
        throw;
      }




    }



    /// <summary>
    /// Forwards the sheet stamp checks query through the client interface.
    /// </summary>
    public ProjectSheetStampChecksData GetProjectSheetStampChecksData()
    {
      string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentClientRepository.GetProjectSheetStampChecksData";
      StringBuilder arguments = new StringBuilder();
      _logger.Debug(
      "{MethodName} is called {Arguments}",methodName,arguments.ToString());
      Stopwatch watch = Stopwatch.StartNew();


      try
      {

        ProjectSheetStampChecksData result=__item0.GetProjectSheetStampChecksData();

        watch.Stop();
        _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms",methodName,result,watch.ElapsedMilliseconds);
        return result;
      }
      catch (Exception e)
      {
        _logger.Warning("{MethodName} throws {@Exception}",methodName,e);
        throw;
      }




    }



    /// <summary>
    /// Forwards the table template query through the client interface.
    /// </summary>
    public ProductsWithTableTemplateData GetProductsWithTableTemplateData()
    {
      string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentClientRepository.GetProductsWithTableTemplateData";
      StringBuilder arguments = new StringBuilder();
      _logger.Debug(
      "{MethodName} is called {Arguments}",methodName,arguments.ToString());
      Stopwatch watch = Stopwatch.StartNew();


      try
      {

        ProductsWithTableTemplateData result=__item0.GetProductsWithTableTemplateData();

        watch.Stop();
        _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms",methodName,result,watch.ElapsedMilliseconds);
        return result;
      }
      catch (Exception e)
      {
        _logger.Warning("{MethodName} throws {@Exception}",methodName,e);
        throw;
      }




    }



    /// <summary>
    /// Forwards the tables-in-stamps query through the client interface.
    /// </summary>
    public ProjectTablesInStampsData GetProjectTablesInStampsData()
    {
      string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentClientRepository.GetProjectTablesInStampsData";
      StringBuilder arguments = new StringBuilder();
      _logger.Debug(
      "{MethodName} is called {Arguments}",methodName,arguments.ToString());
      Stopwatch watch = Stopwatch.StartNew();


      try
      {

        ProjectTablesInStampsData result=__item0.GetProjectTablesInStampsData();

        watch.Stop();
        _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms",methodName,result,watch.ElapsedMilliseconds);
        return result;
      }
      catch (Exception e)
      {
        _logger.Warning("{MethodName} throws {@Exception}",methodName,e);
        throw;
      }




    }



    /// <summary>
    /// Last of the client getters; same timed forwarding path through __item0.
    /// </summary>
    public IProductsWithSingleEquipmentFamilyData GetProductsWithSingleEquipmentFamilyData()
    {
      string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentClientRepository.GetProductsWithSingleEquipmentFamilyData";
      StringBuilder arguments = new StringBuilder();
      _logger.Debug(
      "{MethodName} is called {Arguments}",methodName,arguments.ToString());
      Stopwatch watch = Stopwatch.StartNew();


      try
      {

        IProductsWithSingleEquipmentFamilyData result=__item0.GetProductsWithSingleEquipmentFamilyData();

        watch.Stop();
        _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms",methodName,result,watch.ElapsedMilliseconds);
        return result;
      }
      catch (Exception e)
      {
        _logger.Warning("{MethodName} throws {@Exception}",methodName,e);
        throw;
      }




    }

    /// <summary>
    /// Implemented explicitly, so this property is reachable only through an
    /// IConcurrentServerRepository reference, not through a variable typed as this class or as the
    /// client interface. Unlike every member above, it reads through __item1.
    /// </summary>
    InstanceId IConcurrentServerRepository.RepositoryId
    {
      get
      {
        // The logged name uses a getter-style form, so property reads show in the logs in the same
        // shape as the method calls above.
        string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentClientRepository.get_RepositoryId";
        StringBuilder arguments = new StringBuilder();
        _logger.Debug(
        "{MethodName} is called {Arguments}",methodName,arguments.ToString());
        Stopwatch watch = Stopwatch.StartNew();


        try
        {

          // The id is not stored here, so each read of the property costs one forwarded call and
          // two debug lines.
          InstanceId result=__item1.RepositoryId;

          watch.Stop();
          _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms",methodName,result,watch.ElapsedMilliseconds);
          return result;
        }
        catch (Exception e)
        {
          _logger.Warning("{MethodName} throws {@Exception}",methodName,e);
          // As with the methods, a failing getter is logged at warning level and the same
          // exception is rethrown.
          throw;
        }




      }
    }
  }
}
#line default
