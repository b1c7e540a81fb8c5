namespace Torvodex.Alea.NetAPI
{
	using Torvodex.Alea.IpoApi;
	using Torvodex.Alea.ServerApi;

	using System;
	using System.Text;

	internal static class Utils
	{
		private static readonly char[] _invalidElementCharacters = { '\t', '\n', '\r', '[', ']' };

		public static void CheckElementName( string element )
		{
			if( element == null || element.Length <= 0 )
			{
				throw new AleaException( "Element name is empty", 2307 );
			}
			if( element.Length >= 72 )
			{
				throw new AleaException( "Element name is too long", 2307 );
			}
			if( element.IndexOfAny( _invalidElementCharacters ) != -1 )
			{
				throw new AleaException( "Element name contains invalid characters", 2307 );
			}
		}

		public static void TransformStringToEscapeSequencedString( StringBuilder output, string input )
		{
		    if( output == null )
		    {
			    throw new ArgumentNullException( "output" );
		    }

		    if (input == null)
		    {
			    return;
		    }

			char c;
			foreach( char s in input )
			{
				c = s;
				switch( c )
				{
					case '\t':
						output.Append( "^t" );
						break;

					case '\n':
						output.Append( "^n" );
						break;

					case '\r':
						output.Append( "^r" );
						break;

					case '^':
						output.Append( "^^" );
						break;

					default:
						output.Append( c );
						break;
				}
			}
		}
	}
}
