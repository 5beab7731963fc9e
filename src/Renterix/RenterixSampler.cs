using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

namespace Renterix
{
	// Every sample rate seconds, counts the ad images on screen at no less than the config's
	// sizeThreshold of it; the sender sends the counts as impressions.
	public class RenterixSampler : MonoBehaviour
	{
		public static RenterixSampler s_sampler = null;

		private float m_timeToSample;
		private int m_numSamples;
		private Dictionary<string, int> m_imageSamples = new Dictionary<string, int>();
		private Vector3[] m_corners = new Vector3[ 4 ];

		void Awake()
		{
			s_sampler = this;
		}

		void Update()
		{
			m_timeToSample -= Time.deltaTime;

			if( m_timeToSample > 0.0f || RenterixSender.s_sender == null )
			{
				return;
			}

			m_timeToSample = RenterixSender.s_sender.GetSampleRate();
			Sample();
		}

		private void Sample()
		{
			m_numSamples++;
			float minArea = RenterixSender.s_sender.GetConfig().sizeThreshold * Screen.width * Screen.height;

			foreach( Image image in FindObjectsOfType<Image>() )
			{
				string guid = ( image.sprite == null ) ? null : RenterixImageData.s_imageData.GetGuid( image.sprite.texture );

				if( guid == null || !image.isActiveAndEnabled )
				{
					continue;
				}

				// on a screen space canvas the corners are in screen pixels; only the part on the
				// screen counts
				( (RectTransform)image.transform ).GetWorldCorners( m_corners );
				float width = Mathf.Min( m_corners[ 2 ].x, Screen.width ) - Mathf.Max( m_corners[ 0 ].x, 0.0f );
				float height = Mathf.Min( m_corners[ 2 ].y, Screen.height ) - Mathf.Max( m_corners[ 0 ].y, 0.0f );

				if( width > 0.0f && height > 0.0f && width * height >= minArea )
				{
					int count;
					m_imageSamples.TryGetValue( guid, out count );
					m_imageSamples[ guid ] = count + 1;
				}
			}
		}

		// {"num_samples":"3","<image guid>":"<samples it was seen in>",...}, "" when no ad was seen
		public string GetSendJson()
		{
			if( m_imageSamples.Count == 0 )
			{
				return "";
			}

			string json = "{" + RenterixManager.GetJsonField( "num_samples", m_numSamples.ToString(), false );
			int i = 0;

			foreach( KeyValuePair<string, int> sample in m_imageSamples )
			{
				json += RenterixManager.GetJsonField( sample.Key, sample.Value.ToString(), ++i == m_imageSamples.Count );
			}

			return json + "}";
		}

		public void ResetSamples()
		{
			m_numSamples = 0;
			m_imageSamples.Clear();
		}
	}
}
