/*
 * Holds one int counter per table kind, eighteen in all, each exposed through a plain get/set
 * property with no logic of its own. Nothing here reads a database or advances a value: reading a
 * property returns the stored number unchanged, and only a setter call changes it. Unlike the row
 * classes beside it, this class has no Create or LoadData and does not implement IData, so
 * whatever fills it must assign each property one by one. A fresh instance reports 0 for every
 * property until a setter runs.
 */
namespace BRATEZA.DataStorage
{
    /// <summary>
    /// The next free IDs for each table.
    /// </summary>
    public class CLottery
    {
        /// <summary>
        /// Each counter field starts at 0 by C# default; no constructor or initializer sets another
        /// start value, so a read before any set returns 0.
        /// </summary>
        private int m_iAccountID;
        private int m_iActivityID;
        /// <summary>
        /// This EntID is a counter held beside the others, distinct from the EntID properties on
        /// CScheduleData and CHolidayData, which hold the value read from one row's EntId column.
        /// </summary>
        private int m_iEntID;
        private int m_iFileID;
        private int m_iGroupID;
        private int m_iHistoryID;
        private int m_iHolidayID;
        private int m_iLinkID;
        private int m_iOperatorID;
        private int m_iPanelID;
        private int m_iScheduleID;
        private int m_iTemplateID;
        private int m_iTimeWindowID;
        private int m_iUserGroupID;
        private int m_iUserGrpPnlAcctsID;
        private int m_iUserID;
        private int m_iWorkActionID;
        private int m_iWorkListID;

        /// <summary>
        /// The next AccountID.
        /// </summary>
        public int AccountID
        {
            // Returns the stored value as is; two reads with no set in between yield the same
            // number, so a caller handing out IDs must write the following value back itself.
            get
            {
                return m_iAccountID;
            }
            set
            {
                // Stores any int without checks: zero, a negative number or a value lower than the
                // current one are all kept, and no other counter is touched.
                m_iAccountID = value;
            }
        }

        /// <summary>
        /// The next ActivityID.
        /// </summary>
        public int ActivityID
        {
            get
            {
                return m_iActivityID;
            }
            set
            {
                m_iActivityID = value;
            }
        }

        /// <summary>
        /// The next EntID.
        /// </summary>
        public int EntID
        {
            get
            {
                return m_iEntID;
            }
            set
            {
                m_iEntID = value;
            }
        }

        /// <summary>
        /// The next FileID.
        /// </summary>
        public int FileID
        {
            get
            {
                return m_iFileID;
            }
            set
            {
                m_iFileID = value;
            }
        }

        /// <summary>
        /// The next GroupID.
        /// </summary>
        public int GroupID
        {
            get
            {
                return m_iGroupID;
            }
            set
            {
                m_iGroupID = value;
            }
        }

        /// <summary>
        /// The next HistoryID.
        /// </summary>
        public int HistoryID
        {
            get
            {
                return m_iHistoryID;
            }
            set
            {
                m_iHistoryID = value;
            }
        }

        /// <summary>
        /// The next HolidayID.
        /// </summary>
        public int HolidayID
        {
            get
            {
                return m_iHolidayID;
            }
            set
            {
                m_iHolidayID = value;
            }
        }

        /// <summary>
        /// The next LinkID.
        /// </summary>
        public int LinkID
        {
            get
            {
                return m_iLinkID;
            }
            set
            {
                m_iLinkID = value;
            }
        }

        /// <summary>
        /// The next OperatorID.
        /// </summary>
        public int OperatorID
        {
            get
            {
                return m_iOperatorID;
            }
            set
            {
                m_iOperatorID = value;
            }
        }

        /// <summary>
        /// The next PanelID.
        /// </summary>
        public int PanelID
        {
            get
            {
                return m_iPanelID;
            }
            set
            {
                m_iPanelID = value;
            }
        }

        /// <summary>
        /// The next ScheduleID.
        /// </summary>
        public int ScheduleID
        {
            get
            {
                return m_iScheduleID;
            }
            // Like every setter here, this one has no side effect beyond its own field, so
            // updating ScheduleID leaves the other seventeen counters as they were.
            set
            {
                m_iScheduleID = value;
            }
        }

        /// <summary>
        /// The next TemplateID.
        /// </summary>
        public int TemplateID
        {
            get
            {
                return m_iTemplateID;
            }
            set
            {
                m_iTemplateID = value;
            }
        }

        /// <summary>
        /// The next TimeWindowID.
        /// </summary>
        public int TimeWindowID
        {
            get
            {
                return m_iTimeWindowID;
            }
            set
            {
                m_iTimeWindowID = value;
            }
        }

        /// <summary>
        /// The next UserGroupID.
        /// </summary>
        public int UserGroupID
        {
            get
            {
                return m_iUserGroupID;
            }
            set
            {
                m_iUserGroupID = value;
            }
        }

        /// <summary>
        /// The next UserGrpPnlAcctsID.
        /// </summary>
        public int UserGrpPnlAcctsID
        {
            get
            {
                return m_iUserGrpPnlAcctsID;
            }
            set
            {
                // Field and property names match one for one, as with every other counter; a new
                // table kind needs both a field and a property in this same pattern.
                m_iUserGrpPnlAcctsID = value;
            }
        }

        /// <summary>
        /// The next UserID.
        /// </summary>
        public int UserID
        {
            get
            {
                return m_iUserID;
            }
            set
            {
                m_iUserID = value;
            }
        }

        /// <summary>
        /// The next WorkActionID.
        /// </summary>
        public int WorkActionID
        {
            get
            {
                return m_iWorkActionID;
            }
            set
            {
                m_iWorkActionID = value;
            }
        }

        /// <summary>
        /// The next WorkListID.
        /// </summary>
        public int WorkListID
        {
            get
            {
                // Last counter in the class; its getter keeps the rule of the others and never
                // increments, so 0 stays 0 until WorkListID is set.
                return m_iWorkListID;
            }
            set
            {
                m_iWorkListID = value;
            }
        }
    }
}
