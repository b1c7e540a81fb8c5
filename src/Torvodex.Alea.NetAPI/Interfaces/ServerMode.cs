/*
 * Int-backed server modes; Unknown is zero, the default enum value.
 */
namespace Torvodex.Alea.NetAPI
{
    public enum ServerMode : int
    {
        Unknown = 0,
        Local = 1,
        WinNT = 2,
        Unix = 3,
        NLM = 4,
        DOS = 5,
    }
}
