using System;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace Tests.Ixberia
{
    // Runs a static method in an AppDomain of its own, with the tests' configuration. Mono's SOAP client
    // (System.Web.Services) replaces the configuration system of the AppDomain it runs in, after which the
    // tests' App.config (the providers, the ListServers address) is no longer read there.
    public class OwnAppDomain : MarshalByRefObject
    {
        public static T Run<T>(Func<string[], T> method, params string[] args)
        {
            AppDomain domain = AppDomain.CreateDomain("soap", null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                var runner = (OwnAppDomain)domain.CreateInstanceAndUnwrap(typeof(OwnAppDomain).Assembly.FullName, typeof(OwnAppDomain).FullName);
                return (T)runner.Invoke(method, args);
            }
            finally
            {
                AppDomain.Unload(domain);
            }
        }

        public object Invoke(Delegate method, string[] args)
        {
            try
            {
                return method.DynamicInvoke(new object[] { args });
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }
    }
}
