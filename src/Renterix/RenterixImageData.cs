using UnityEngine;
using System;
using System.Collections.Generic;

namespace Renterix
{
	// The ad data of every downloaded ad image, by image guid; images with no data here are
	// purged from the disk cache.
	public class RenterixImageData : MonoBehaviour
	{
		public static RenterixImageData s_imageData = null;

		// one entry of the settings' "downloads"; texture is set once the image is fetched
		[Serializable]
		public class ImageData
		{
			public string guid;
			public string url;

			[NonSerialized]
			public Texture2D texture;
		}

		private Dictionary<string, ImageData> m_images = new Dictionary<string, ImageData>();

		void Awake()
		{
			s_imageData = this;
		}

		public ImageData GetImageData( string guid )
		{
			ImageData data;
			m_images.TryGetValue( guid, out data );
			return data;
		}

		public void AddImageData( ImageData data )
		{
			m_images[ data.guid ] = data;
		}

		// guid of the ad image shown with this texture, null when it is no ad image
		public string GetGuid( Texture texture )
		{
			foreach( ImageData data in m_images.Values )
			{
				if( texture != null && data.texture == texture )
				{
					return data.guid;
				}
			}
			return null;
		}
	}
}
