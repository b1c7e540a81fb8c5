/*
 * Keeps version numbers and product text as string constants in three internal classes, two of
 * which hold identical version values.
 */
namespace Torvodex.Alea.Version
{
    /// <summary>
    /// Consts are inlined at compile time where they are read, so code that reads them must be
    /// rebuilt after a value changes.
    /// </summary>
    internal static class InternalVersionNumber
    {
        public const string Major              = "10";
        public const string Minor              = "3";
        public const string SR                 = "1";
        public const string Build              = "82";
        /// <summary>
        /// This is a literal, not built from the four parts above, so it must be edited along with
        /// them.
        /// </summary>
        public const string VersionString      = "10.3.1.82";
    }

    internal static class ProductInformation
    {
        public const string Product = "Contoso10 OLAP";
        public const string Company = "Contoso";
        public const string Copyright = "Copyright © 2011 Contoso. All rights reserved. The word and design marks set forth herein are trademarks and/or registered trademarks of Contoso and/or related affiliates and subsidiaries. All rights reserved. All other trademarks listed herein are the property of their respective owners. www.contoso.example.";
        public const string Trademark = "none";
    }

    /// <summary>
    /// Mirrors InternalVersionNumber value for value, so keep both classes in step.
    /// </summary>
    internal static class VersionNumber
    {
        public const string Major = "10";
        public const string Minor = "3";
        public const string SR = "1";
        public const string Build = "82";
        public const string VersionString = "10.3.1.82";
    }
}
