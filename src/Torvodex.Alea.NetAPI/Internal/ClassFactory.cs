/*
 * Registers CreateException with Flat.AleaApi, so exceptions it creates become AleaException
 * carrying their code.
 */
namespace Torvodex.Alea.NetAPI
{
    using System;

    
    internal static class ClassFactory
    {
        public static void InitClassFactory()
        {
            Flat.AleaApi.InitClassFactory(CreateException);
        }

        private static object CreateException(String message, Int32 aleaErrorCode)
        {
            return new AleaException(message, aleaErrorCode);
        }
    }
}
