using UnityEngine;
using System;
using System.Collections;
using UnityEngine.Networking;

namespace Renterix
{
	// Fetches the ad images named in the settings' "downloads" (from the image cache when a fresh
	// copy is there), caches them and registers them in RenterixImageData.
	public class RenterixDownloader : MonoBehaviour
	{
		public static RenterixDownloader s_downloader = null;

		// "downloads": {"images":[{"guid":"...","url":"..."},...]}
		[Serializable]
		private class Downloads
		{
			public RenterixImageData.ImageData[] images;
		}

		void Awake()
		{
			s_downloader = this;
		}

		public void ParseJson( string downloadsJson )
		{
			Downloads downloads = JsonUtility.FromJson<Downloads>( downloadsJson );

			if( downloads.images != null )
			{
				StartCoroutine( DownloadImages( downloads.images ) );
			}
		}

		IEnumerator DownloadImages( RenterixImageData.ImageData[] images )
		{
			RenterixSaver saver = RenterixSender.s_sender.GetSaver();

			foreach( RenterixImageData.ImageData image in images )
			{
				string cacheURL = saver.GetTextureCacheURL( image.guid );

				UnityWebRequest www = UnityWebRequest.Get( cacheURL ?? image.url );
				yield return www.SendWebRequest();

				Texture2D texture = new Texture2D( 2, 2 );

				if( string.IsNullOrEmpty( www.error ) && texture.LoadImage( www.downloadHandler.data ) )
				{
					if( cacheURL == null )
					{
						saver.CacheTexture( image.guid, texture );
					}
					image.texture = texture;
					RenterixImageData.s_imageData.AddImageData( image );
				}
				else
				{
					RenterixManager.Warn( "Image Download Failure = " + image.url + " " + www.error );
				}

				www.Dispose();
			}

			// cached images no longer in the downloads go once the cache is over its size
			saver.PurgeOldImages();
		}
	}
}
