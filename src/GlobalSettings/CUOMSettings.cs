using System;
using Microsoft.Win32;

namespace BRATEZA.GlobalSettings
{
    /// <summary>
    /// The UOM settings kept in the registry.
    /// </summary>
    public class CUOMSettings
    {
        private const string UOM_REGISTRY_KEY = @"Software\BRATEZA\UOM";

        /// <summary>
        /// The named value of the UOM registry key, or the default where it has none.
        /// </summary>
        public static string ReadInUOMRegistry(string sValueName, string sDefault)
        {
            using (RegistryKey oKey = Registry.CurrentUser.OpenSubKey(UOM_REGISTRY_KEY))
            {
                if (oKey == null)
                {
                    return sDefault;
                }
                return Convert.ToString(oKey.GetValue(sValueName, sDefault));
            }
        }
    }
}
