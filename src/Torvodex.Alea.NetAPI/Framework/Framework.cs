namespace Torvodex.Alea.NetAPI.Framework
{
	// The interface files name this namespace; it holds no types of its own.
}
