namespace BRATEZA.DataStorage
{
    /// <summary>
    /// An encryption key.
    /// </summary>
    public class CEncryptionData
    {
        private int m_iID;
        private string m_sName = "";
        private string m_sValue = "";

        /// <summary>
        /// The key ID.
        /// </summary>
        public int ID
        {
            get
            {
                return m_iID;
            }
            set
            {
                m_iID = value;
            }
        }

        /// <summary>
        /// The name.
        /// </summary>
        public string Name
        {
            get
            {
                return m_sName;
            }
            set
            {
                m_sName = value;
            }
        }

        /// <summary>
        /// The key value.
        /// </summary>
        public string Value
        {
            get
            {
                return m_sValue;
            }
            set
            {
                m_sValue = value;
            }
        }
    }
}
