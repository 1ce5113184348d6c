using System;

namespace BRATEZA.ExceptionHandler
{
    /// <summary>
    /// Thrown when a query finds no record.
    /// </summary>
    public class NoRecordException : Exception
    {
        public NoRecordException(string sMessage)
            : base(sMessage)
        {
        }
    }
}
