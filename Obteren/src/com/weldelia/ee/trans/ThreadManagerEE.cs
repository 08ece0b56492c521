/*
 * Runs child tasks on a thread pool that is built on first demand, and lets the caller wait for
 * all of them to finish. getCompletionService calls activate while no completion service exists;
 * activate sizes an executor from the configuration's thread limit and wraps it in a counting
 * completion service. waitForChildThreads drains finished results, turns the first failure into an
 * XPathException, and shuts the executor down in every case. Because completionService stays set
 * after that shutdown, activate never builds a second executor.
 */
using IKVM.Attributes;
using java.lang;
using java.util.concurrent;
using System.Runtime.CompilerServices;
using com.weldelia.config;
using net.sf.saxon.expr;
using net.sf.saxon.trans;

namespace com.weldelia.ee.trans
{
  /// <summary>
  /// Thread manager for the Enterprise Edition of Saxon. Child threads (used for xsl:result-document)
  /// are run on a lazily allocated executor service, and their completion can be awaited.
  /// </summary>
  [SourceFile("ThreadManagerEE.java")]
  public class ThreadManagerEE : XPathContextMajor.ThreadManager
  {
    private EnterpriseConfiguration config;
    private ExecutorService executorService;

    [Signature("Lcom/weldelia/ee/trans/CountingCompletionService<Lcom/weldelia/ee/trans/Outcome<Ljava/lang/Boolean;>;>;")]
    private CountingCompletionService completionService;

    [MethodImpl(MethodImplOptions.NoInlining)]
    [Signature("()Lcom/weldelia/ee/trans/CountingCompletionService<Lcom/weldelia/ee/trans/Outcome<Ljava/lang/Boolean;>;>;")]
    [LineNumberTable(new byte[] {3, 104, 134})]
    public virtual CountingCompletionService getCompletionService()
    {
      // This unsynchronized check is repeated inside the synchronized activate, so two racing
      // callers still create only one service.
      if (this.completionService == null)
        this.activate();
      return this.completionService;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [LineNumberTable(new byte[] {159, 175, 232, 56, 103, 231, 72, 103})]
    public ThreadManagerEE(EnterpriseConfiguration config)
    {
      // Both fields stay null until activate runs; waitForChildThreads treats a null executor as
      // "nothing was started".
      this.executorService = null;
      this.completionService = null;
      this.config = config;
    }

    /// <summary>lazy allocation of the completionService</summary>
    [LineNumberTable(new byte[] {10, 104, 108, 100, 130, 183, 109, 213, 145})]
    [MethodImpl(MethodImplOptions.Synchronized | MethodImplOptions.NoInlining)]
    private void activate()
    {
      if (this.completionService != null)
        return;
      int resultDocumentThreadsLimit = this.config.getResultDocumentThreadsLimit();
      // Values below 1 are raised to 1, so a configured limit of 0 or -3 still gives the factory a
      // count of 1.
      if (resultDocumentThreadsLimit < 1)
        resultDocumentThreadsLimit = 1;
      this.executorService = this.config.getMultithreadingFactory().makeExecutorService(resultDocumentThreadsLimit);
      // With CallerRunsPolicy, a task the pool rejects runs on the submitting thread instead of
      // raising an exception.
      if (this.executorService is ThreadPoolExecutor)
        ((ThreadPoolExecutor) this.executorService).setRejectedExecutionHandler((RejectedExecutionHandler) new ThreadPoolExecutor.CallerRunsPolicy());
      this.completionService = new CountingCompletionService((Executor) this.executorService);
    }

    /// <summary>Wait for completion of all child threads</summary>
    [MethodImpl(MethodImplOptions.Synchronized | MethodImplOptions.NoInlining)]
    [LineNumberTable(new byte[] {39, 136, 225, 82, 109, 118, 104, 103, 104, 134, 140, (byte) byte.MaxValue, 0, 74, 235, 69, 117, 100, (byte) 223, 4, 2, 98, 103, 236, 53, 235, 69, 117, 100, (byte) 223, 4, 5, 98, 135, 233, 43, 98, 103, 237, 71, 235, 69, 117, 100, (byte) 223, 4, 2, 98, 103, 193})]
    [Throws(new string[] {"net.sf.saxon.trans.XPathException"})]
    public override void waitForChildThreads()
    {
      if (this.executorService == null)
        return;
      try
      {
        // take blocks until some task completes, and get on its future yields that task's Outcome.
        while (this.completionService.hasUncompletedTasks())
        {
          Outcome outcome = (Outcome) this.completionService.take().get();
          if (!outcome.isSuccess())
          {
            java.lang.Exception exception = outcome.getException();
            if (!(exception is XPathException))
              Throwable.instancehelper_printStackTrace(exception);
            // The first failed outcome ends the wait; any tasks still running are left to the
            // shutdown in the finally block.
            throw XPathException.makeXPathException(exception);
          }
        }
      }
      catch (InterruptedException ex)
      {
        Throwable.instancehelper_printStackTrace(ex);
        throw new XPathException(ex);
      }
      catch (ExecutionException ex)
      {
        Throwable.instancehelper_printStackTrace(ex);
        throw new XPathException(ex);
      }
      finally
      {
        this.executorService.shutdown();
        try
        {
          // Waits at most 10 seconds; a timeout only prints a warning and does not make this
          // method fail.
          if (!this.executorService.awaitTermination(10L, TimeUnit.SECONDS))
            java.lang.System.err.println("Some child xsl:result-document threads have not finished");
        }
        catch (InterruptedException ex)
        {
          // An interrupt during this wait is only printed, so an exception already thrown from the
          // try block is not replaced.
          Throwable.instancehelper_printStackTrace(ex);
        }
      }
    }
  }
}
