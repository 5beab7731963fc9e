/*
 * Holds index-and-distance pairs, plus static helpers that build arrays of them or split such an
 * array into parallel index and distance arrays in the same order. The class is marked
 * serializable so Unity can serialize its two public fields.
 */
using UnityEngine;


namespace DRARILOR.Skinn
{
    [System.Serializable]
    public class Mapping
    {
        public int m_index;
        public float m_distance; 

        public Mapping()
        {
            this.m_index = 0;
            this.m_distance= 0.0f;
        }

        public Mapping(int index)
        {
            this.m_index = index;
            this.m_distance= 0.0f;
        }

        public Mapping(int index, float distance)
        {
            this.m_index = index;
            this.m_distance = distance;
        }

        /// <summary>
        /// Every entry gets the same index and distance 0, so all count entries refer to one
        /// target.
        /// </summary>
        public static Mapping[] PrepedIndex(int count, int index)
        {
            Mapping[] preped = new Mapping[count];
            for ( int i = 0; i < count; i ++)
            {
                preped[i] = new Mapping();
                preped[i].m_index = index;
                preped[i].m_distance = 0.0f;
            }
            return preped;
        }

        /// <summary>
        /// Builds an identity mapping: entry i points at index i, and every entry carries the same
        /// distance, power.
        /// </summary>
        public static Mapping[] ExactMapping(int count, float power =0.0f)
        {
            Mapping[] preped = new Mapping[count];
            for ( int i = 0; i < count; i ++)
            {
                preped[i] = new Mapping();
                preped[i].m_index = i;
                preped[i].m_distance = power;
            }
            return preped;
        }

        public static int[] MapToIndex(Mapping[] m)
        {
            int[] index = new int[m.Length];
            for ( int i = 0; i < m.Length; i ++)
            {
                index[i] = m[i].m_index;
            }
            return index;
        }

        public static float[] MapToDistance(Mapping[] m)
        {
            float[] dis = new float[m.Length]; 
            for ( int i = 0; i < m.Length; i ++)
            {
                dis[i] = m[i].m_distance;
            }
            return dis;
        }

        /// <summary>
        /// Returns the mean of the distances; an empty array divides 0 by 0 and yields NaN.
        /// </summary>
        public static float MappingAverage(Mapping[] m)
        {
            float avg = 0;
            for ( int i = 0; i < m.Length; i ++)
            {
                avg += m[i].m_distance;
            }
            avg = avg/((float)m.Length);
            return avg;
        }

        /// <summary>
        /// Starts from 0, so an empty array, or one holding only negative distances, returns 0.
        /// </summary>
        public static float MappingMax(Mapping[] m)
        {
            float max = 0;
            for ( int i = 0; i < m.Length; i ++)
            {
                if ( m[i].m_distance > max ) max = m[i].m_distance;
            }
            return max;
        }
    }
}
