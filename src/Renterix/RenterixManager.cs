using UnityEngine;
using System;
using System.Text;

namespace Renterix
{
	// Root of the ad client: the game's key on the ad server, who plays, and the small json
	// helpers the sender, saver and sampler share.
	public class RenterixManager : MonoBehaviour
	{
		public static RenterixManager s_manager = null;

		// key of this game on the ad server
		public string m_gameKey;

		// marks impressions as test data (dev_env) also in release builds
		public bool m_developmentBuild;

		private const string c_appUserIdKey = "renterix_db.v1.app_user_id";

		void Awake()
		{
			s_manager = this;
		}

		// sent with the settings request and with every impression
		public string GetUserInfoJson()
		{
			string json = "{";
			json += GetJsonField( "platform", Application.platform.ToString(), false );
			json += GetJsonField( "app_version", Application.version, false );
			json += GetJsonField( "screen", Screen.width + "x" + Screen.height, true );
			return json + "}";
		}

		// "key":"value" with the value escaped as a json string, followed by a comma unless it is
		// the last field of its object
		public static string GetJsonField( string key, string value, bool isLast )
		{
			StringBuilder field = new StringBuilder( "\"" + key + "\":\"" );

			foreach( char c in value ?? "" )
			{
				if( c == '"' || c == '\\' )
				{
					field.Append( '\\' ).Append( c );
				}
				else if( c < ' ' )
				{
					field.Append( "\\u" ).Append( ((int)c).ToString( "x4" ) );
				}
				else
				{
					field.Append( c );
				}
			}

			field.Append( isLast ? "\"" : "\"," );
			return field.ToString();
		}

		// The text of the object (or array) under key in the outer object of json, or null when
		// the outer object has no such key; throws when json is not one balanced object.
		public static string JsonFindJson( string key, string json )
		{
			int first = SkipSpace( json, 0 );

			if( first >= json.Length || json[ first ] != '{' )
			{
				throw new FormatException( "Json is not an object" );
			}

			int last = SkipValue( json, first );
			int depth = 0;

			for( int i = first; i < last; i++ )
			{
				char c = json[ i ];

				if( c == '"' )
				{
					int end = SkipString( json, i );
					int next = SkipSpace( json, end + 1 );

					if( depth == 1 && json[ next ] == ':' && json.Substring( i + 1, end - i - 1 ) == key )
					{
						int start = SkipSpace( json, next + 1 );

						if( json[ start ] == '{' || json[ start ] == '[' )
						{
							return json.Substring( start, SkipValue( json, start ) - start + 1 );
						}
						return null;
					}
					i = end;
				}
				else if( c == '{' || c == '[' )
				{
					depth++;
				}
				else if( c == '}' || c == ']' )
				{
					depth--;
				}
			}

			return null;
		}

		// index of the bracket closing the one at start
		private static int SkipValue( string json, int start )
		{
			int depth = 0;

			for( int i = start; i < json.Length; i++ )
			{
				char c = json[ i ];

				if( c == '"' )
				{
					i = SkipString( json, i );
				}
				else if( c == '{' || c == '[' )
				{
					depth++;
				}
				else if( ( c == '}' || c == ']' ) && --depth == 0 )
				{
					return i;
				}
			}

			throw new FormatException( "Unbalanced json" );
		}

		// index of the quote closing the string that starts at start
		private static int SkipString( string json, int start )
		{
			for( int i = start + 1; i < json.Length; i++ )
			{
				if( json[ i ] == '\\' )
				{
					i++;
				}
				else if( json[ i ] == '"' )
				{
					return i;
				}
			}

			throw new FormatException( "Unterminated json string" );
		}

		private static int SkipSpace( string json, int i )
		{
			while( i < json.Length && char.IsWhiteSpace( json[ i ] ) )
			{
				i++;
			}
			return i;
		}

		// A random id made on first use and kept in the prefs, so the device sends the same one
		// in every session.
		public static string GetAppUserId()
		{
			string id = PlayerPrefs.GetString( c_appUserIdKey, "" );

			if( id == "" )
			{
				id = Guid.NewGuid().ToString( "N" );
				PlayerPrefs.SetString( c_appUserIdKey, id );
				PlayerPrefs.Save();
			}

			return id;
		}

		public static void Warn( string msg )
		{
			Debug.LogWarning( "Renterix: " + msg );
		}

		// No settings could be downloaded and none were cached: the client runs on the defaults,
		// with no ads to show.
		public static void OnFail()
		{
			Warn( "No settings from the server and none cached" );
		}
	}
}
