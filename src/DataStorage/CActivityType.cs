namespace BRATEZA.DataStorage
{
    /// <summary>
    /// An activity type setting.
    /// </summary>
    public class CActivityType
    {
        private int m_iActivityTypeID;
        private int m_iStatus;

        /// <summary>
        /// The activity type ID.
        /// </summary>
        public int ActivityTypeID
        {
            get
            {
                return m_iActivityTypeID;
            }
            set
            {
                m_iActivityTypeID = value;
            }
        }

        /// <summary>
        /// The status.
        /// </summary>
        public int Status
        {
            get
            {
                return m_iStatus;
            }
            set
            {
                m_iStatus = value;
            }
        }
    }
}
