using System;
using System.Data;

namespace BRATEZA.DataStorage
{
    /// <summary>
    /// Reads typed column values, giving the type's default for a missing or DBNull column.
    /// </summary>
    internal static class CDataRowReader
    {
        /// <summary>
        /// The column's value, or null if the column is missing or DBNull.
        /// </summary>
        private static object GetValue(DataRow oRow, string sColumn)
        {
            if (!oRow.Table.Columns.Contains(sColumn) || oRow.IsNull(sColumn))
            {
                return null;
            }
            return oRow[sColumn];
        }

        /// <summary>
        /// The column as a string, or "".
        /// </summary>
        public static string GetString(DataRow oRow, string sColumn)
        {
            object oValue = GetValue(oRow, sColumn);
            return oValue == null ? "" : Convert.ToString(oValue);
        }

        /// <summary>
        /// The column as an int, or 0.
        /// </summary>
        public static int GetInt(DataRow oRow, string sColumn)
        {
            object oValue = GetValue(oRow, sColumn);
            return oValue == null ? 0 : Convert.ToInt32(oValue);
        }

        /// <summary>
        /// The column as a DateTime, or DateTime.MinValue.
        /// </summary>
        public static DateTime GetDate(DataRow oRow, string sColumn)
        {
            object oValue = GetValue(oRow, sColumn);
            return oValue == null ? DateTime.MinValue : Convert.ToDateTime(oValue);
        }

        /// <summary>
        /// The column as a bool, or false.
        /// </summary>
        public static bool GetBool(DataRow oRow, string sColumn)
        {
            object oValue = GetValue(oRow, sColumn);
            return oValue == null ? false : Convert.ToBoolean(oValue);
        }
    }
}
