using Microsoft.Win32;

namespace WindwardPlatform.net.windward.config
{
    /// <summary>
    /// The root keys of the registry (under Mono, its emulated registry).
    /// </summary>
    public static class RegistryManager
    {
        public static RegistryManagerKey ClassesRoot => new RegistryManagerKey(Registry.ClassesRoot);

        public static RegistryManagerKey LocalMachine => new RegistryManagerKey(Registry.LocalMachine);

        public static RegistryManagerKey CurrentUser => new RegistryManagerKey(Registry.CurrentUser);
    }
}
