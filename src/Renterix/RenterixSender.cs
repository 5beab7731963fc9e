using UnityEngine;
using Renterix;
using System.Collections;

using System;
using System.Reflection;
using UnityEngine.Networking;

namespace Renterix
{
	public delegate void DialogDoneCallback(string message);
	public delegate void StatusCallback (string message);

	public class RenterixSender : MonoBehaviour 
	{
		// server settings structure
		public class ServerConfig
		{
			// setting defaults for damage control, if we cant download settings
			public ServerConfig()
			{
			  sendRate 				= 60f;
			  sampleRate			= 5f;
			  minClientVersion		= 3;
			  maxSavedSummaries		= 32;
			  enableImageCache		= 1;
			  enableImpressionCache = 1;
			  imageCacheMaxAge		= 2592000; // 30 days
			  imageCacheSize		= 5242880; // 5 MB
			  sizeThreshold			= 0.025f;  // 2.5 % screen
			  timeout				= 7;
			  recallProbability		= 0.5f;
			  maxDialogRate         = 15f;
			  payloadKey			= "MessageBody";
			  impressionURL 		= "https://sqs.us-east-1.amazonaws.com/AWS_ACCOUNT_ID/renterix_iq_00?Version=2011-10-01&Action=SendMessage" ;
			  savedImpressionURL 	= "https://sqs.us-east-1.amazonaws.com/AWS_ACCOUNT_ID/renterix_sq_00?Version=2011-10-01&Action=SendMessage" ;
			  choiceURL 			= "https://sqs.us-east-1.amazonaws.com/AWS_ACCOUNT_ID/choice?Version=2011-10-01&Action=SendMessage";
			  recallURL 			= "https://sqs.us-east-1.amazonaws.com/AWS_ACCOUNT_ID/recall?Version=2011-10-01&Action=SendMessage";
			  settingsEcho			= "{}";
			  impressionEcho		= "{}";
			  editorMsg				= "";
			  recallText			= "Which brand did you see?";
			  choiceText			= "Choose a Brand";
			}

			// config fields

			// how often to send impression (in seconds)
			public float sendRate;

			// how often to sample the screen (in seconds)
			public float sampleRate;

			// how big ads need to be on the screen (in percent of screen)
			public float sizeThreshold;

			// probability of *nonchoice* dialogs (not used yet)
			public float recallProbability;

			public float maxDialogRate;

			// server request timeout (in seconds)
			public int timeout;

			// minimum client version (dont send impressions if we are too old)
			public int minClientVersion;

			// max saved summaries (when offline)
			public int maxSavedSummaries;

			// can we locally cache images
			public int enableImageCache;

			// can we locally cache impressions
			public int enableImpressionCache;

			// how many seconds can we keep resue an ad for (30 days)
			public int imageCacheMaxAge;

			// how large can local image cache's get
			public int imageCacheSize;

			// amazon key for sending impressions
			public string payloadKey;

			// endpoint for immediate impressions
			public string impressionURL;

			// endpoint for brand choice dialogs
			public string choiceURL;

			// only for nonchoice impressions
			public string recallURL;

			// endond point for cached impressions
			public string savedImpressionURL;

			// sent back to the settings server
			public string settingsEcho;

			// prepended to every impression
			public string impressionEcho;

			// not used yet but return from impression server for debugging
			public string editorMsg;

			// copies of strings for brand choice
			public string recallText;
			public string choiceText;
		};
		
		private DateTime m_nextSendImpressionTime = DateTime.MaxValue;
		private DateTime m_lastDialogSendTime = DateTime.MinValue;
		private int m_numEarlyDialog;

		public static RenterixSender s_sender = null;
		public static string s_settingsURL = "https://player.adserver.example/ads/settings/";

		// add form fields for communication with AWS
		public void CreateEndpointSpecificForm(WWWForm form, string payload )
		{
			// add the mandatory message body
			form.AddField( m_serverConfig.payloadKey, payload );
			
			form.AddField( "Version", "2011-10-01" );
			form.AddField( "Action", "SendMessage" ); 
		}

		public bool IsOnline()
		{
			return m_configSuccess;
		}

		public ServerConfig GetConfig()
		{
			return m_serverConfig;
		}

		// binary version for integrity checking
		private int m_clientVersion = 9;

		private string m_build = "3381";
		           
		private ServerConfig m_serverConfig;
		
		private RenterixSaver m_saver;

		private string m_commonImpressionInfo;

		private bool m_queueSendSavedImpressions;
		private bool m_configWait;
		private bool m_configSuccess;
		private bool m_configFail;
		private float m_serverTimeout;
		private UnityWebRequest m_wwwConfig;

        private MethodInfo m_sendMethod;

        void Awake ()
		{
			m_saver = new RenterixSaver();
			m_serverConfig = new ServerConfig();
			
			// Cached settings are applied at startup so the sampler and sender use them before the
			// server answers; downloads are parsed only on failure.
			ReadCachedConfig( true, false );
		}

		private bool ReadCachedConfig( bool bParseConfig, bool bParseDownloads )
		{
			string json = m_saver.GetCachedConfig();

			if( json != null )
			{
				// parse it it now read from cache
				ParseSettingsJson (json, bParseConfig, bParseDownloads);
				return true;
			}

			return false;
		}

		public float GetSampleRate()
		{
			return m_serverConfig.sampleRate;
		}
		
		// Use this for initialization
		void Start ()
		{	
			s_sender = this;
			
			ComputeNextSendImpressionTime();
		}

		// Update is called once per frame
		void Update ()
		{
			UpdateSending();
			UpdateConfig();
		}

		private void UpdateConfig()
		{
			// A new config request starts only when none is pending and no earlier one has
			// succeeded or failed, so a failed fetch is not retried this session.
			if( !m_configSuccess && !m_configFail && !m_configWait )
			{
				StartCoroutine (GetServerConfig ());
			}
			else if( m_configWait )
			{
				m_serverTimeout -= Time.deltaTime;

				if( m_serverTimeout <= 0.0f )
				{
					RenterixManager.Warn( "WWWW Server Config timed out" );
					StopAllCoroutines();	
					m_configWait = false;
					OnServerFail();

					if( m_wwwConfig != null )
					{
						m_wwwConfig.Dispose();
						m_wwwConfig = null;
					}
				}
			}
		}
		
		// bindary version
		public int GetVersion()
		{
			return m_clientVersion;
		}
		
		public void OnApplicationQuit()
		{
			// Sends any due impressions on quit, or stores them if offline.
			UpdateSending();
		}
		
		private string GetCommonImpressionInfo( string viewInfo )
		{
			bool bIsTest = (UnityEngine.Debug.isDebugBuild || RenterixManager.s_manager.m_developmentBuild);

			if( m_commonImpressionInfo == null )
			{
				// The common prefix is built once and reused, so later changes to impressionEcho
				// or user info are not picked up; the echo is inserted as raw json.
				m_commonImpressionInfo = "{\"impression_echo\":" + m_serverConfig.impressionEcho + ",";
				m_commonImpressionInfo += RenterixManager.GetJsonField( "version", GetVersion().ToString(), false );
				m_commonImpressionInfo += RenterixManager.GetJsonField( "user_info", RenterixManager.s_manager.GetUserInfoJson(), false );
				m_commonImpressionInfo += RenterixManager.GetJsonField( "device_id", RenterixManager.GetAppUserId(), false );
				m_commonImpressionInfo += RenterixManager.GetJsonField( "dev_env", (bIsTest ? "1" : "0"), false );
			}

			string ending = RenterixManager.GetJsonField( "view_info", viewInfo, true );
			ending += "}";
			
			return m_commonImpressionInfo + ending;
		}

		IEnumerator GetServerConfig()
		{
			m_configFail = false;
			m_configWait = true;
			m_configSuccess = false;

			WWWForm form = new WWWForm();

			form.AddField ("version", GetVersion () );
			form.AddField ("user_info", RenterixManager.s_manager.GetUserInfoJson() );
			form.AddField ("device_id", RenterixManager.GetAppUserId());
			form.AddField ("game_key", RenterixManager.s_manager.m_gameKey );
			form.AddField ("settings_echo", m_serverConfig.settingsEcho );
			form.AddField ("language", Application.systemLanguage.ToString());
			form.AddField ("build", m_build );
		
			string url = s_settingsURL + "get_game_settings";
			
			m_wwwConfig =  UnityWebRequest.Post( url, form );
			m_wwwConfig.chunkedTransfer = false;
            Type uwRequest = m_wwwConfig.GetType();

            // The send method is picked by name at runtime because older Unity versions starting
            // with '5' expose Send instead of SendWebRequest; every request coroutine uses
            // m_sendMethod, so this must run before any impression is sent.
            if ( Application.unityVersion[0] == '5')
            {
                m_sendMethod = uwRequest.GetMethod("Send");
            }
            else
            {
                m_sendMethod = uwRequest.GetMethod("SendWebRequest");
            }
             
            m_serverTimeout = m_serverConfig.timeout;
			// m_serverTimeout counts down in UpdateConfig while this waits; on timeout that stops
			// all coroutines and disposes the request, which the null check below catches.
			yield return  m_sendMethod.Invoke(m_wwwConfig, null);
			
			m_configWait = false;
			
			if( m_wwwConfig == null  ) 
			{
				RenterixManager.Warn( "WWW Abort caught by null check" );
				OnServerFail();	
			}
			else if( m_serverTimeout <= 0.0f )
			{
				RenterixManager.Warn( "WWW Timed Out" );
				OnServerFail();	
			}    
			else if( !string.IsNullOrEmpty(  m_wwwConfig.error ) )
			{
				string msg = m_wwwConfig.error; 
			
				// android error string not described in https://developer.android.com/reference/java/net/SocketError.html
				if( m_wwwConfig.error.ToLower().Contains( "java.net" ) )
				{
					msg =  "Renterix Network Connection Unavailable" ;
				}
				RenterixManager.Warn( "Info Download Failure = " + msg );
				OnServerFail();
			}
			else 
			{
				try
				{
					// The response is cached before verifying, so a config that fails VerifyConfig
					// is still the one read back from cache on later runs.
					ParseSettingsJson( m_wwwConfig.downloadHandler.text, true, true );
					m_saver.CacheConfig( m_wwwConfig.downloadHandler.text );

					if( VerifyConfig() )
					{
						OnServerSuccess();	
					}
					else
					{
						// not OnServerFail: its cache read would load this same config back and undo the disabled rates
						m_configFail = true;
					}
				}
				catch
				{
					RenterixManager.Warn( "Problem Reading JSON from Server: " + m_wwwConfig.downloadHandler.text );	
					OnServerFail();	
				}
			}
			
			m_wwwConfig.Dispose();
        }

		public RenterixSaver GetSaver()
		{
			return m_saver;
		}

		protected void OnServerSuccess()
		{				
			m_configSuccess = true;

			// Saved impressions are sent only after a successful config fetch, on the next
			// UpdateSending.
			if( m_saver.GetNumSaved() > 0 )
			{	
				m_queueSendSavedImpressions = true;
			}
		}

		protected void OnServerFail()
		{	
			m_configFail = true;
		
			// if we couldn't download settings attempt to use cached, 
			if( !ReadCachedConfig( true, true ) )
			{
				RenterixManager.OnFail();
			}
		}

		public bool IsClientOutOfDate()
		{
			return m_clientVersion < m_serverConfig.minClientVersion;
		}

		public int GetNumEarlyDialogs()
		{
			return m_numEarlyDialog;
		}
		
		protected bool VerifyConfig()
		{
			bool bOk = true;
			
			if( IsClientOutOfDate() )
			{
				RenterixManager.Warn( "Library out of date.  Client version= " + 
				    m_clientVersion.ToString() + " Min supported version= " + m_serverConfig.minClientVersion );
				
				// stop it from doing anything
				m_serverConfig.sendRate = 1e8f;
				m_serverConfig.sampleRate =  1e7f;
				bOk = false;
			}
			
			ComputeNextSendImpressionTime();
			
			return bOk;
		}
		
		private void ComputeNextSendImpressionTime()
		{
			// Adds up to one second of random jitter either way, e.g. 60 becomes 59 to 61 seconds.
			float delta = m_serverConfig.sendRate + UnityEngine.Random.Range( -1.0f, 1.0f );
			m_nextSendImpressionTime = DateTime.UtcNow + TimeSpan.FromSeconds( delta );
		}
		
		private UnityWebRequest SendCommonImpression( string url, string json)
		{
			WWWForm endpointForm = new WWWForm ();
			CreateEndpointSpecificForm (endpointForm, GetCommonImpressionInfo( json ));
			
			UnityWebRequest w = UnityWebRequest.Post (url, endpointForm);
			w.chunkedTransfer = false;
			return w;
		}

		IEnumerator SendImpressions (string json) 
		{
			UnityWebRequest www = SendCommonImpression( m_serverConfig.impressionURL, json );
			yield return m_sendMethod.Invoke(www, null);
			www.Dispose();
		}
		
		IEnumerator SendSavedImpressions () 
		{
			string json = m_saver.GetSavedImpressionJson();
			
			UnityWebRequest www = SendCommonImpression( m_serverConfig.savedImpressionURL, json );
			yield return m_sendMethod.Invoke(www, null);
			www.Dispose();
		}
		
		IEnumerator SendBrandChoice (string json) 
		{
			UnityWebRequest www = SendCommonImpression( m_serverConfig.choiceURL, json );
			yield return m_sendMethod.Invoke(www, null);
			www.Dispose();
		}
		
		IEnumerator SendBrandRecall (string json) 
		{
			UnityWebRequest www = SendCommonImpression( m_serverConfig.recallURL, json );
			yield return m_sendMethod.Invoke(www, null);
			www.Dispose();
		}

		public void UpdateSending()
		{	
			if( m_queueSendSavedImpressions )
			{
				m_queueSendSavedImpressions = false;
				StartCoroutine(SendSavedImpressions ());
			}

			// is it time to send a new impression?
			if( DateTime.UtcNow < m_nextSendImpressionTime )
			{
				return;
			}
			
			string json = RenterixSampler.s_sampler.GetSendJson();
			
			if( json != "" )
			{
				SubmitImpressions( json );
			}
			
			ComputeNextSendImpressionTime();	
			RenterixSampler.s_sampler.ResetSamples();
		}

		public void ParseSettingsJson( string json, bool bParseConfig, bool bParseDownload )
		{
			if( bParseConfig )
			{
				string configJson = RenterixManager.JsonFindJson("config", json );

				if( configJson != null )
				{
					// FromJson replaces the whole config object, so any field missing from the
					// server json takes the field default rather than the constructor default.
					m_serverConfig = JsonUtility.FromJson<ServerConfig>(configJson);
				}
			}

			if( bParseDownload )
			{
				string downloadJson = RenterixManager.JsonFindJson("downloads", json );

				if( downloadJson != null )
				{
					RenterixDownloader.s_downloader.ParseJson( downloadJson );
				}
			}

			// set minimum timeout of 3 seconds
			if( m_serverConfig.timeout < 3 )
			{
				// change member so rest of client behavior is consistant
				m_serverConfig.timeout = 3;	
			}
		}
		
		public void SubmitImpressions( string json)
		{
			if( IsOnline() )
			{
				StartCoroutine( SendImpressions(json) );
			}
			else
			{
				// Without a successful config fetch, impressions go to the device cache instead of
				// the network.
				m_saver.SaveImpressions( json );
			}
		}

		public void DoSubmitDialog( string json, bool bIsChoice)
		{		
			// no network don't bother submitting
			if (!IsOnline ()) 
			{
				return;
			}

			DateTime timeNow = DateTime.UtcNow;

			// Dialogs within maxDialogRate seconds of the last sent one are dropped and counted;
			// the count resets on the next send.
			if (timeNow < m_lastDialogSendTime + TimeSpan.FromSeconds (m_serverConfig.maxDialogRate)) 
			{
				Debug.Log ("Too Early");
				m_numEarlyDialog++;
				return;
			}

			if (bIsChoice) 
			{
				StartCoroutine (SendBrandChoice (json));
			} else
			{
				StartCoroutine (SendBrandRecall (json));
			}
			m_lastDialogSendTime = DateTime.UtcNow;
			m_numEarlyDialog = 0;
		}

		public void SubmitBrandChoice( string json  )
		{
			DoSubmitDialog( json, true );
		}

		public void SubmitBrandRecall( string json )
		{
			DoSubmitDialog( json, false );
		}
	}
}
