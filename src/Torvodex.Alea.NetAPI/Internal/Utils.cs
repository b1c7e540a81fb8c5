/*
 * Holds static helpers for element names. One is a validity check that throws AleaException; the
 * other is an escaper that writes a string with control characters and carets replaced by caret
 * sequences.
 */
namespace Torvodex.Alea.NetAPI
{
	using Torvodex.Alea.IpoApi;
	using Torvodex.Alea.ServerApi;
	using Torvodex.Alea.ErrorCodes;

	using System;
	using System.Text;

	internal static class Utils
	{
		private static readonly char[] _invalidElementCharacters = { '\t', '\n', '\r', '[', ']' };

		public static void CheckElementName( string element )
		{
			if( element == null || element.Length <= 0 )
			{
				throw new AleaException( "Element name is empty", ( int )VBApiErrorCodes.MDSVBAERR_WRONG_SPEC_ARGUMENT );
			}
			// Length must stay below EL_NAME_LENGTH, so the longest accepted name is one character
			// shorter.
			if( element.Length >= ServerConstants.EL_NAME_LENGTH )
			{
				throw new AleaException( "Element name is too long", ( int )VBApiErrorCodes.MDSVBAERR_WRONG_SPEC_ARGUMENT );
			}
			if( element.IndexOfAny( _invalidElementCharacters ) != -1 )
			{
				throw new AleaException( "Element name contains invalid characters", ( int )VBApiErrorCodes.MDSVBAERR_WRONG_SPEC_ARGUMENT );
			}
		}

		public static void TransformStringToEscapeSequencedString( StringBuilder output, string input )
		{
		    if( output == null )
		    {
			    throw new ArgumentNullException( "output" );
		    }

		    // A null input appends nothing.
		    if (input == null)
		    {
			    return;
		    }

			char c;
			foreach( char s in input )
			{
				c = s;
				// The caret itself is doubled so escapes stay unambiguous: "a^b" followed by a tab
				// becomes "a^^b^t".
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
