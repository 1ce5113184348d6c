using System;
using System.Configuration;
using System.Drawing;
using System.IO;

namespace BRATEZA.GlobalSettings
{
    /// <summary>
    /// The folder information that the program is started with, one value a FolderType.
    /// </summary>
    public enum FolderType
    {
        /// <summary>"Access", or the SQL Server kind.</summary>
        DatabaseType,
        /// <summary>The Access database file, or the SQL Server connection string.</summary>
        Database,
        /// <summary>The folder that holds the Access database files.</summary>
        DB_DIRECTORY,
        /// <summary>The program's version.</summary>
        VERSION
    }

    /// <summary>
    /// Settings of the running program, read from the appSettings of its .config.
    /// </summary>
    public class CGlobalSettings
    {
        /// <summary>
        /// The appSettings value keyed by the FolderType's name, or "" where the .config has none.
        /// </summary>
        public static string GetFolderValue(FolderType eFolderType)
        {
            return ConfigurationManager.AppSettings[eFolderType.ToString()] ?? "";
        }

        /// <summary>
        /// True unless the database type is Access.
        /// </summary>
        public static bool DBTypeSQL
        {
            get
            {
                return GetFolderValue(FolderType.DatabaseType) != "Access";
            }
        }

        /// <summary>
        /// The project icon that the dialogs show.
        /// </summary>
        public static Icon GetProjectIcon()
        {
            using (Stream oStream = typeof(CGlobalSettings).Assembly.GetManifestResourceStream("BRATEZA.GlobalSettings.Project.ico"))
            {
                return new Icon(oStream);
            }
        }

        /// <summary>
        /// The help file of the dialogs, in the program's folder.
        /// </summary>
        public static string HelpNamespace
        {
            get
            {
                return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Help.chm");
            }
        }
    }
}
