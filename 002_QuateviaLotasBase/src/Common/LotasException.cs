/*
 * Wraps an exception, putting a context text before its message; building one also writes the
 * context, the message and the supplied stack-trace text to the debug trace.
 */
using System;

namespace Quatevia.LotasBase.Common
{
    public class LotasException : Exception
    {
        public LotasException(string message, string starckTrace , Exception innerException , string Context)
            : base(string.Format("Contextuelle : {0}\r\nException Initiale : {1}" , Context , message ) , innerException)
        {
            LogManager.trace( string.Format("Contextuelle : {0}\r\nException Initiale : {1}\r\nStarck Trace : {2}" , Context , message , starckTrace ) );
            
        }
    }
}
