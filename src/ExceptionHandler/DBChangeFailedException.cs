using System;

namespace BRATEZA.ExceptionHandler
{
    /// <summary>
    /// Thrown when a query or a change of the database fails; the cause is the inner exception.
    /// </summary>
    public class DBChangeFailedException : Exception
    {
        public DBChangeFailedException(string sMessage, Exception oInnerException)
            : base(sMessage, oInnerException)
        {
        }
    }
}
