namespace BRATEZA.DataStorage
{
    /// <summary>
    /// The modem strings of a panel type.
    /// </summary>
    public class CPanelModemData
    {
        private string m_sInitString = "";
        private string m_sResetString = "";
        private int m_iPanelTypeID;

        /// <summary>
        /// The modem init string.
        /// </summary>
        public string InitString
        {
            get
            {
                return m_sInitString;
            }
            set
            {
                m_sInitString = value;
            }
        }

        /// <summary>
        /// The modem reset string.
        /// </summary>
        public string ResetString
        {
            get
            {
                return m_sResetString;
            }
            set
            {
                m_sResetString = value;
            }
        }

        /// <summary>
        /// The panel type ID.
        /// </summary>
        public int PanelTypeID
        {
            get
            {
                return m_iPanelTypeID;
            }
            set
            {
                m_iPanelTypeID = value;
            }
        }
    }
}
