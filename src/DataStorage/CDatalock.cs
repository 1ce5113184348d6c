/*
 * Holds a datalock's ID, type, value and name. It has no Create or LoadData, so it is filled with
 * new and its setters. Name starts as "" and the integers as 0.
 */
namespace BRATEZA.DataStorage
{
    /// <summary>
    /// A datalock setting.
    /// </summary>
    public class CDatalock
    {
        private int m_iID;
        private int m_iType;
        private int m_iValue;
        private string m_sName = "";

        /// <summary>
        /// The datalock ID.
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
        /// The datalock type.
        /// </summary>
        public int Type
        {
            get
            {
                return m_iType;
            }
            set
            {
                m_iType = value;
            }
        }

        /// <summary>
        /// The datalock value.
        /// </summary>
        public int Value
        {
            get
            {
                return m_iValue;
            }
            // The setter stores any int and does not check it against Type.
            set
            {
                m_iValue = value;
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
    }
}
