using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using log4net;

namespace Ixberia.net.obteren.utils
{
    public static class SystemUtils
    {
        private static readonly ILog log = LogManager.GetLogger(typeof (SystemUtils));

        /// <summary>
        /// GetAssembly
        /// requires app to be at the same location as Alchemy DLLs
        /// </summary>
        /// <param name="assemblyName"></param>
        /// <returns></returns>
        public static Assembly GetAssembly(string assemblyName)
        {
            AssemblyName assmName = new AssemblyName(assemblyName);

            // Only a name with an 8-byte public key token goes through Assembly.Load; other names
            // use the already loaded list first.
            if (assmName.GetPublicKeyToken() != null && assmName.GetPublicKeyToken().Length == 8)
            {
                Assembly assembly;
                try
                {
                    assembly = Assembly.Load(assmName);
                }
                catch (Exception)
                {
                    assembly = null;
                }
                if (assembly != null)
                    return assembly;
            }

            Assembly[] assemblies = AppDomain.CurrentDomain.GetAssemblies();
            // SingleOrDefault throws InvalidOperationException if two loaded assemblies share the
            // name, rather than picking one.
            Assembly result = assemblies.SingleOrDefault(assm => (assm.GetName().FullName == assmName.FullName));
            if (result != null)
                return result;
            result = assemblies.SingleOrDefault(assm => (assm.GetName().Name == assemblyName));
            if (result != null)
                return result;

            try
            {
                // The fallback looks in the calling assembly's directory, so it must be called
                // directly from the code whose folder holds the DLL.
                Uri codeBase = new Uri(Assembly.GetCallingAssembly().CodeBase);
                if (!codeBase.IsFile)
                    return null;

                return Assembly.LoadFrom(System.IO.Path.Combine(System.IO.Path.GetDirectoryName(codeBase.LocalPath), assmName.Name + ".dll"));
            }
            catch (Exception)
            {
                Trap.trap();
                return null;
            }
        }

        /// <summary>
        /// Returns interface types from assType's assembly that the COM object answers
        /// QueryInterface for; interfaces without a GUID are skipped.
        /// </summary>
        public static Type[] GetAllTypes(object comObject, Type assType)
        {
            // Get the IUnknown pointer for this instance.
            IntPtr IUnknownPtr = Marshal.GetIUnknownForObject(comObject);

            // Get an array of the interfaces defined for this component.
            Type[] types = Assembly.GetAssembly(assType).GetTypes();

            System.Collections.ArrayList finalTypes = new System.Collections.ArrayList();

            // Check which one of these is supported by the component.
            foreach (Type type in types)
            {
                Guid typeGUID = type.GUID;
                if (type.IsInterface && typeGUID != Guid.Empty)
                {
                    IntPtr dummy;
                    // A non-zero pointer means the interface is supported; the returned reference
                    // is released once checked.
                    Marshal.QueryInterface(IUnknownPtr, ref typeGUID, out dummy);

                    if (dummy != IntPtr.Zero)
                    {
                        finalTypes.Add(type);
                        Marshal.Release(dummy);
                    }
                }
            }

            Marshal.Release(IUnknownPtr);

            return ((Type[]) finalTypes.ToArray(typeof (Type)));
        }

        /// <summary>
        /// the directory that the executable assemblies are in
        /// </summary>
        public static string AssemblyCodeDirectory { get { return GetAssemblyCodeDirectory(Assembly.GetExecutingAssembly()); } }

        // gets the directory containg the code base for a given assembly
        public static string GetAssemblyCodeDirectory(Assembly assembly)
        {
            Uri codeBase = new Uri(assembly.CodeBase);
            return System.IO.Path.GetDirectoryName(codeBase.LocalPath);
        }

        // finds the named assembly or the filename as the file name. if no filename then name + ".dll" is tried.
        // it looks through all the loaded assemblies (assemblies currently being used) and
        // finds the first that matches name and returns it
        // otherwise it tries all the different places the file could be then uses that file name to load
        // the assembly

        public static System.Reflection.Assembly FindAssembly(string name, string filename = null)
        {
            // Loaded assemblies are checked by simple name before any file is loaded; duplicates
            // make SingleOrDefault throw.
            System.Reflection.Assembly assembly = AppDomain.CurrentDomain.GetAssemblies().SingleOrDefault(x => x.GetName().Name == name);
            if (assembly != null)
                return assembly;

            if (String.IsNullOrEmpty(filename))
                filename = name + ".dll";
            foreach(var searchPath in AllAssemblyDirectories)
            {
                string fn = System.IO.Path.Combine(searchPath, filename);
                if(File.Exists(fn))
                {
                    try
                    {
                        // The first directory containing the file decides; a load failure there is
                        // logged and null returned without trying later directories.
                        return System.Reflection.Assembly.LoadFrom(fn);
                    }
                    catch(Exception ex)
                    {
                        log.Info("Could not load the assembly " + name + " (filename: " + fn + ")", ex);
                        return null;
                    }
                }
            }
            Trap.trap();
            log.Info("Could not load the assembly " + name + ", the file " + filename + " does not exist");
            return null;
        }

        public static System.Collections.Generic.List<string> AllAssemblyDirectories
        {
            get
            {
                // ignore system .NET assemblies
                string win = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Windows), "assembly") + @"\";
                string net = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Windows), "Microsoft.NET") + @"\";
                win = win.ToLower();
                net = net.ToLower();

                System.Collections.Generic.List<string> directories = new System.Collections.Generic.List<string>();
                foreach(System.Reflection.Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
                {
                    string codeDir = GetAssemblyCodeDirectory(assembly);
                    string lowerCodeDir = codeDir.ToLower();
                    // Directories are kept in load order, compared case-insensitively against
                    // system folders but case-sensitively for duplicates.
                    if(!lowerCodeDir.StartsWith(win) && !lowerCodeDir.StartsWith(net) && directories.All(cd => cd != codeDir))
                        directories.Add(codeDir);
                }
                return directories;
            }
        }
    }
}
