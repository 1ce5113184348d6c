using System;
using System.Reflection;
using System.Resources;

namespace BRATEZA.ResourceHandler
{
    /// <summary>
    /// The one reader of the program's string resources (the resource "Strings" of the program's
    /// own assembly).
    /// </summary>
    public class CResourceManger
    {
        private static CResourceManger sm_oResourceManger = null;
        private ResourceManager m_oResourceManager = null;

        private CResourceManger()
        {
            Assembly oProgram = Assembly.GetEntryAssembly();
            if (oProgram != null)
            {
                m_oResourceManager = new ResourceManager(oProgram.GetName().Name + ".Strings", oProgram);
            }
        }

        /// <summary>
        /// Makes the one instance on first use.
        /// </summary>
        public static CResourceManger GetInstance()
        {
            if (sm_oResourceManger == null)
            {
                sm_oResourceManger = new CResourceManger();
            }
            return sm_oResourceManger;
        }

        /// <summary>
        /// The string for the key from the program's string resources, else the default.
        /// </summary>
        public string GetResourceString(string sKey, string sDefault)
        {
            string sValue = null;
            if (m_oResourceManager != null && sKey != "")
            {
                try
                {
                    sValue = m_oResourceManager.GetString(sKey);
                }
                catch (MissingManifestResourceException)
                {
                    m_oResourceManager = null;
                }
            }
            return sValue ?? sDefault;
        }
    }
}
