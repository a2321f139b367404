/*
 * Opens keys under HKEY_LOCAL_MACHINE in the registry view that matches the operating system's
 * bitness, and reads one value from a subkey through the same opener.
 */
using System;
using System.Windows.Forms;

namespace Foot_cmd.FootForm
{
    public class RegistryHelpers
    {
        public static Microsoft.Win32.RegistryKey GetRegistryKey() =>
            GetRegistryKey(null);

        public static Microsoft.Win32.RegistryKey GetRegistryKey(string keyPath)
        {
            // On a 64-bit system the 64-bit view is requested explicitly, so a 32-bit process
            // reads the native keys, not the redirected 32-bit branch.
            var baseKey = Microsoft.Win32.RegistryKey.OpenBaseKey(
                Microsoft.Win32.RegistryHive.LocalMachine,
                (Environment.Is64BitOperatingSystem
                    ? Microsoft.Win32.RegistryView.Registry64
                    : Microsoft.Win32.RegistryView.Registry32));
            // A null or empty path returns the hive root itself.
            return string.IsNullOrEmpty(keyPath)
                 ? baseKey
                 : baseKey.OpenSubKey(keyPath);
        }
        /// <summary>
        /// Throws when the subkey is missing. The subkey is closed once its value is read.
        /// </summary>
        public static object GetRegistryValue(string keyPath, string keyName)
        {
            using (var key = GetRegistryKey(keyPath))
                return key.GetValue(keyName);
        }
    }
}
