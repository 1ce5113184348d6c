namespace BRATEZA.BRATEZATypeLib
{
    /// <summary>
    /// A data object that can fill itself from a database row.
    /// </summary>
    public interface IData
    {
        /// <summary>
        /// Fills the object's fields from the given row.
        /// </summary>
        void LoadData(System.Data.DataRow oRow);
    }
}
