/*
 * Keeps data on the device between sessions: impression JSON saved while offline, the last server
 * config, and PNG copies of downloaded textures. Impressions go into numbered "when_N"/"payload_N"
 * PlayerPrefs keys plus a count. GetSavedImpressionJson merges them into one JSON object and
 * deletes them. Each texture is a file under persistentDataPath, tracked by three parallel
 * comma-separated PlayerPrefs lists of guids, save dates and byte sizes, which CacheTexture,
 * PurgeOldImages and GetImageAge must keep aligned by index. Most methods read limits and switches
 * from RenterixSender.s_sender, so that instance must exist before they run.
 */
using UnityEngine;
using System;
using System.IO;

namespace Renterix
{
	public class RenterixSaver
	{
		public RenterixSaver()
		{
			// If the key was never written, m_numSaved falls back to its field default of 0.
			m_numSaved = PlayerPrefs.GetInt (DecorateKey ("num_saved"), m_numSaved);
		}

		public int GetNumSaved()
		{
			return m_numSaved;
		}
		public void ClearSavedImpressions()
		{
			// Entries use indices 0 to m_numSaved-1, the same suffixes SaveImpressions wrote.
			for (int i = 0; i < m_numSaved; i++) 
			{
				string suffix = GetSuffix (i);
				PlayerPrefs.DeleteKey (DecorateKey ("when" + suffix));
				PlayerPrefs.DeleteKey (DecorateKey ("payload" + suffix));
			}

			PlayerPrefs.SetInt (DecorateKey ("num_saved"), 0);
			PlayerPrefs.Save ();

			m_numSaved = 0;
		}

		public string GetSavedImpressionJson()
		{
			string json;
			string key;
			string value;

			json = "{" + RenterixManager.GetJsonField ("num_saved", m_numSaved.ToString (), false);

			for (int i = 0; i < m_numSaved; i++) 
			{
				string suffix = GetSuffix (i);

				key = "when" + suffix;
				// An entry missing its timestamp is reported with the current UTC time.
				value = PlayerPrefs.GetString (DecorateKey (key), DateTime.UtcNow.ToString (c_DateTimeFormat));
				json += RenterixManager.GetJsonField (key, value, false);

				key = "payload" + suffix;
				value = PlayerPrefs.GetString (DecorateKey (key), "");
				json += RenterixManager.GetJsonField (key, value, i == m_numSaved - 1);
			}

			json += "}";

			// Reading consumes the entries: PlayerPrefs and the count are cleared before the JSON
			// is returned, so the returned string is the only copy left.
			ClearSavedImpressions ();

			return json;
		}

		private string GetSuffix (int n)
		{
			// For example, n = 3 gives "_3", so the keys become "when_3" and "payload_3".
			return "_" + n.ToString ();
		}

		public void SaveImpressions(string json)
		{
			// don't save more then max
			if (m_numSaved >= RenterixSender.s_sender.GetConfig().maxSavedSummaries) 
			{
				DebugCache ("Discarding Summary cache becasue of limit");
				return;
			}

			// don't save if disabled
			if (RenterixSender.s_sender.GetConfig ().enableImpressionCache == 0) 
			{
				DebugCache ("Discarding disabled summary cache");
				return;
			}

			DebugCache ("Saving Summary " + m_numSaved.ToString () + json);

			// The suffix comes from the count before it is incremented, so the first entry is "_0"
			// and leaves the count at 1.
			string suffix = GetSuffix (m_numSaved);
			m_numSaved++;

			// save when, payload, increment summary count
			PlayerPrefs.SetInt (DecorateKey ("num_saved"), m_numSaved);
			PlayerPrefs.SetString (DecorateKey ("when" + suffix), DateTime.UtcNow.ToString (c_DateTimeFormat));
			PlayerPrefs.SetString (DecorateKey ("payload" + suffix), json);

			// flush to disk
			PlayerPrefs.Save ();
		}

		// image caching

		private string DecorateKey(string key)
		{
			// For example, "num_saved" is stored as "renterix_db.v1.num_saved"; every PlayerPrefs
			// key here passes through this prefix.
			return ("renterix_db.v1." + key);
		}
		
		private string GetFullPath(string filename)
		{
			return (Application.persistentDataPath + "/renterix_image_cache_" + filename + ".png");
		}

        public void ClearTextureCache ()
		{
			string keyCacheList = DecorateKey ("image_cache_list");
			string cacheList = PlayerPrefs.GetString (keyCacheList, "");

			if (cacheList == "")
			{
				return;
			}

			// The lists are written with a trailing comma, so Split yields a final empty element;
			// the check below skips it.
			string [] files = cacheList.Split (',');

			foreach (string file in files) 
			{
				if (file != "") 
				{
					File.Delete (GetFullPath (file));
				}
			}

			PlayerPrefs.SetString (keyCacheList, "");
			PlayerPrefs.SetString (DecorateKey ("image_dates_list"), "");
			PlayerPrefs.SetString (DecorateKey ("image_sizes_list"), "");
			PlayerPrefs.Save ();

		}

		public void CacheTexture (string imageGuid, Texture2D texture )
		{
			// don't save if disabled
			if (RenterixSender.s_sender.GetConfig().enableImageCache == 0) 
			{
				return;
			}
		

			// File.Create overwrites any earlier file for the same guid.
			FileStream file = File.Create (GetFullPath (imageGuid));

			if (file == null)
			{
				return;
			}

			byte[] bytes;
			using (file)
			{
				bytes = texture.EncodeToPNG();
				file.Write (bytes, 0, bytes.Length);
			}

			string keyCacheList = DecorateKey ("image_cache_list");
			string cacheList = PlayerPrefs.GetString (keyCacheList, "");
			string[] cache = cacheList.Split (',');

			string keyImageDates = DecorateKey("image_dates_list" );
			string imageDates = PlayerPrefs.GetString (keyImageDates, "");
			string[] dates = imageDates.Split (',');

			string keyImageSizes = DecorateKey("image_sizes_list" );
			string imageSizes = PlayerPrefs.GetString (keyImageSizes, "");
			string[] sizes = imageSizes.Split (',');

			// With nothing cached yet, each empty list splits into one empty element, so all three
			// lengths are 1 and match. If the lengths differ, the method returns after writing the
			// file but without recording it.
			int numEntries = cache.Length;

			if (sizes.Length != numEntries || dates.Length != numEntries)
			{
				return;
			}

			cacheList = "";
			imageDates = "";
			imageSizes = "";

			// Rebuilds the lists without empty slots and without any earlier entry for this guid,
			// then appends this guid at the end; for example "a,b," with guid "a" becomes "b,a,".
			for (int i = 0; i < numEntries; i++)
			{
                // replace the old entry
				if (cache [i] != imageGuid && cache[i] != "")
				{
					cacheList += cache[i] +",";
					imageDates += dates[i] + ",";
					imageSizes += sizes[i] + ",";
				}
			}

			cacheList += imageGuid + ",";
			imageDates += DateTime.UtcNow.ToString (c_DateTimeFormat) + ",";
			// The size recorded is the PNG byte count, which PurgeOldImages sums against
			// imageCacheSize.
			imageSizes += bytes.Length.ToString() + ",";

			// save cache list, dates and sizes
			PlayerPrefs.SetString (keyCacheList, cacheList);
			PlayerPrefs.SetString (keyImageDates, imageDates);
			PlayerPrefs.SetString (keyImageSizes, imageSizes);

			// flush to disk
			PlayerPrefs.Save ();

			DebugCache( "Cached image " + imageGuid );
			DebugCache( "image_cache_list: " + cacheList );
			DebugCache( "image_dates_list: " + imageDates );
			DebugCache( "image_sizes_list: " + imageSizes );
		}

		public string GetTextureCacheURL( string imageGuid )
		{
			// don't save if disabled
			if (RenterixSender.s_sender.GetConfig().enableImageCache == 0) 
			{
				return null;
			}

			string fullPath = GetFullPath (imageGuid);

			// get the age of the cached image
			int age =  GetImageAge( imageGuid );

			// cache miss, not in cache
			if( age < 0 ) 
			{
				return null;
			}

			// cache hit, but old
			if (age > RenterixSender.s_sender.GetConfig().imageCacheMaxAge) 
			{
				return null;
			}

			// The metadata can list a guid whose file no longer exists, so the file is checked
			// last.
			if( File.Exists( fullPath ) ) 
			{
				DebugCache( "Found Cached image: " + imageGuid ); 
				return "file:///" + fullPath;
			}

			DebugCache ("Cache Miss image " + imageGuid);
			return null; 
		}

		public void CacheConfig( string json )
		{
			PlayerPrefs.SetString (DecorateKey("server_config"), json);
			PlayerPrefs.Save ();
			DebugCache ("Cached config");
		}

		public string GetCachedConfig()
		{
			// An empty stored string counts as no cached config and yields null.
			string json = PlayerPrefs.GetString (DecorateKey("server_config"), "");

			if (json == "") 
			{
				return null;
			}

			DebugCache( "Found cached config" );
			return json;
		}

		/// <summary>
		/// Discards every message; the calls throughout the class have no effect.
		/// </summary>
		public void DebugCache( string msg  )
		{
			// nothing
		}

		public void PurgeOldImages()
		{
            // get total size of all cached images
            string imageSizesListKey = DecorateKey("image_sizes_list" );
			string imageSizesList = PlayerPrefs.GetString (imageSizesListKey, "");

			if (imageSizesList == "")
			{
				return;
			}

			string[] sizes = imageSizesList.Split (',');
			int totalSize = 0;

			// Length - 1 skips the empty element after the trailing comma; for example "100,200,"
			// gives 300.
			for (int i = 0; i < sizes.Length - 1; i++) {
				totalSize += int.Parse (sizes [i]);
			}

            // if its under the max cache size do nothing
			if (totalSize <= RenterixSender.s_sender.GetConfig ().imageCacheSize) {
				return;
			}

            // get the cache list key
			string cacheListKey = DecorateKey ("image_cache_list");
			string imageDatesListKey = DecorateKey("image_dates_list" );

		    // get details
    		string cacheList = PlayerPrefs.GetString (cacheListKey, "");
			string imageDatesList = PlayerPrefs.GetString (imageDatesListKey, "");
			string[] cacheGuids = cacheList.Split (',');
			string[] imageDates = imageDatesList.Split (',');

            // for each cached image
			for (int i = 0; i < cacheGuids.Length - 1; i++)
			{
              // if we dont have any ad data for it execute lazy purge 
			  if( RenterixImageData.s_imageData.GetImageData( cacheGuids[ i ] ) == null )
              {
				    // delete it from disk
					File.Delete (GetFullPath (cacheGuids[i]));
					// mark it for deletion in our meta data 
					cacheGuids [i] = "";
			  }
			}

            // clear out meta data
			cacheList = "";
			imageDatesList = "";
			imageSizesList = "";

            // filter out marked for deletion
			for (int i = 0; i < cacheGuids.Length-1; i++) {
				// Surviving entries are copied with the same index from all three lists, which
				// keeps them aligned.
				if (cacheGuids [i] != "") {
					cacheList += cacheGuids [i] + ",";
					imageDatesList += imageDates [i] + ",";
					imageSizesList += sizes [i] + ",";
				}
			}

            // save back out to disk
			PlayerPrefs.SetString (cacheListKey, cacheList);
			PlayerPrefs.SetString (imageDatesListKey, imageDatesList);
			PlayerPrefs.SetString (imageSizesListKey, imageSizesList);
			PlayerPrefs.Save ();
		}

		private int GetImageAge( string guid )
		{
			string imageCacheListKey = DecorateKey("image_cache_list" );
			string imageDatesListKey = DecorateKey("image_dates_list" );

			string cacheList = PlayerPrefs.GetString (imageCacheListKey, "");
			string imageDatesList = PlayerPrefs.GetString (imageDatesListKey, "");

			// An empty guid list or date list means nothing is cached.
			if (cacheList == "" || imageDatesList == "") 
			{
				return -1;
			}

			string[] guids = cacheList.Split (',');
			string[] dates = imageDatesList.Split (',');

			// On a length mismatch the cache is cleared on disk and in prefs, and the image counts
			// as not cached.
			if (guids.Length != dates.Length)
			{
				RenterixManager.Warn ("Image Cache Corrupted");
				ClearTextureCache ();
				return -1;
			}

			// Linear search; the first matching guid decides the age.
			for (int i = 0; i < guids.Length; i++) 
			{
				if (guids [i] == guid) 
				{
					// Dates are saved as UTC in c_DateTimeFormat. The difference is cut to whole
					// seconds when cast to int.
					DateTime imageDate = DateTime.Parse (dates[i]);
					return (int) (DateTime.UtcNow - imageDate).TotalSeconds;
				}
			}

			return -1;
		}

			

        /// <summary>
        /// Mirrors the "num_saved" PlayerPrefs value; SaveImpressions and ClearSavedImpressions
        /// update both.
        /// </summary>
        private int m_numSaved;

		/// <summary>
		/// ISO-style timestamp with milliseconds and no zone suffix; the colons are escaped so they
		/// are written literally rather than as the culture's time separator.
		/// </summary>
		private const string c_DateTimeFormat = "yyyy-MM-ddTHH\\:mm\\:ss.fff";
	}



}
