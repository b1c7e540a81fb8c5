namespace Torvodex.Alea.NetAPI
{
    using System;

    
    public class AleaException : Exception
    {
        #region Members
        private readonly Int32 _aleaErrorCode = -1;
        #endregion

        #region .ctors
        public AleaException(String message, Int32 aleaErrorCode)
            : base(message)
        {
            _aleaErrorCode = aleaErrorCode;
        }

        #endregion
    }
}
