/*
 * Exception type that carries an Alea error code alongside its message. IpoEx throws it with
 * CallEnd codes, and ClassFactory supplies it to the flat API.
 */
namespace Torvodex.Alea.NetAPI
{
    using System;

    
    public class AleaException : Exception, IAleaException
    {
        #region Members
        /// <summary>
        /// Stays -1 when the exception is created without a code.
        /// </summary>
        private readonly Int32 _aleaErrorCode = -1;
        #endregion

        #region .ctors
        public AleaException(String message, Int32 aleaErrorCode)
            : base(message)
        {
            _aleaErrorCode = aleaErrorCode;
        }

        public AleaException(String message)
            : base(message)
        {
        }

        public AleaException(String message, Exception innerException)
            : base(message, innerException)
        {
        }
        #endregion

        #region IAleaException Members
        public Int32 AleaErrorCode
        {
            get { return _aleaErrorCode; }
        }
        #endregion
    }
}
