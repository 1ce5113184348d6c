namespace BRATEZA.DataStorage
{
    /// <summary>
    /// A security setting.
    /// </summary>
    public class CSecurity
    {
        private int m_iSecurityID;
        private int m_iMinimumLevel;
        private string m_sSecurityName = "";

        /// <summary>
        /// The setting ID.
        /// </summary>
        public int SecurityID
        {
            get
            {
                return m_iSecurityID;
            }
            set
            {
                m_iSecurityID = value;
            }
        }

        /// <summary>
        /// The minimum authority level.
        /// </summary>
        public int MinimumLevel
        {
            get
            {
                return m_iMinimumLevel;
            }
            set
            {
                m_iMinimumLevel = value;
            }
        }

        /// <summary>
        /// The setting name.
        /// </summary>
        public string SecurityName
        {
            get
            {
                return m_sSecurityName;
            }
            set
            {
                m_sSecurityName = value;
            }
        }
    }
}
