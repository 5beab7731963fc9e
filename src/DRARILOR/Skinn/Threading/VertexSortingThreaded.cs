/*
 * Maps every source vertex to its nearest allowed target vertex, using one worker thread per
 * processor core, each over a contiguous slice of the source array. The constructor splits the
 * work and starts the threads immediately. Callers then poll Progress or IsFinished and read the
 * result through GetMapping, which returns null until every worker has counted itself finished.
 * Workers share one mapping array and update the progress and finished counters through
 * Interlocked.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using UnityEngine;

namespace DRARILOR.Skinn.Threading
{
    /// <summary>
    /// Half-open index range [min, max) of source vertices handled by one worker.
    /// </summary>
    public class ThreadData
    {
        public int min;
        public int max;

        public ThreadData()
        {
            min = 0;
            max = 0;
        }

        public ThreadData(int min , int max)
        {
            this.min = min;
            this.max = max;
        }
    }
    
    /// <summary>
    /// Speed boost done by processing the data in many instances rather than one.
    /// </summary>
    public class VertexSortingThreaded
    {
        private Thread[] threads = new Thread[0];
        /// <summary>
        /// Each worker increments this once when it exits, including after ForceQuit; IsFinished
        /// compares it with the core count.
        /// </summary>
        private int finishedThreads = 0;
        private int processorCount;

        private Vector3[] verticesA = new Vector3[0];
        private Vector3[] verticesB = new Vector3[0];

        private int progress = 0;
        public Mapping[] mapping;

        private BoneWeight[] boneWeights = new BoneWeight[0];
        private bool[] excludeBones = new bool[0];
        /// <summary>
        /// Set by ForceQuit. Workers check it at each loop step and skip their remaining passes,
        /// but still count themselves finished.
        /// </summary>
        private bool stop = false;

        private float range = 100f;
        private float minRange;

        
        public VertexSortingThreaded(Vector3[] map, Vector3[] mapTo, BoneWeight[] weights, bool[] bones, float maximumRange, float minimumRange)
        {
            finishedThreads = 0;
            progress = 0;
            processorCount = SystemInfo.processorCount;
            threads = new Thread[processorCount];
            verticesA = map;
            verticesB = mapTo;
            boneWeights = weights;
            excludeBones = bones;
            
            range = maximumRange;
            minRange = minimumRange;
            
            // The shared result array is allocated at full source length before any thread starts,
            // so workers only write into existing entries.
            mapping = Mapping.PrepedIndex(verticesA.Length, -1);
            
            int threadCount = processorCount;
            int start = 0;
            // Example: 10 source vertices on 4 cores give avg 2 and slices [0,2), [2,4), [4,6),
            // and the last thread takes the remainder [6,10). With fewer vertices than cores avg
            // is 0, so the last thread takes them all.
            int avg = verticesA.Length / threadCount;
            for(int i = 0; i < threads.Length; i++)
            {
                int startOffset = start;
                int length = Mathf.Clamp(avg, 0, verticesA.Length - start);
                if (i == threads.Length - 1)
                { 
                    length = verticesA.Length - start;
                }
                int finishOffset = start + length;
                start += length;

                ThreadData data = new ThreadData(startOffset, finishOffset);
                // Threads start inside the constructor, so every field they read has to be
                // assigned above this loop.
                threads[i] = new Thread(SearchWithInRange);
                threads[i].Start(data);
            }
        }

        public int Processed()
        {
            return progress;
        }
        
        /// <summary>
        /// Workers add one per vertex in the search passes and, with a minimum range, one more per
        /// vertex in the spread pass, so the count is halved in that case. Example: 100 vertices,
        /// minRange above 0 and 150 steps done give 0.75.
        /// </summary>
        public float Progress(float multipler = 1)
        {
            if(IsFinished()) return multipler * 1;
            float min = minRange == 0? 1 : 0.5f;
            return (progress * min / mapping.Length) * multipler;
        }
        
        public bool IsFinished()
        {
            return finishedThreads >= processorCount;
        }

        public void ForceQuit()
        {
            stop = true;
        }

        public Mapping[] GetMapping()
        {
            if (!IsFinished()) return null;

            return mapping;
        }

        /// <summary>
        /// Worker body, run in up to three passes over its slice: a filtered search, a retry for
        /// misses, then an optional spread of results to close neighbours.
        /// </summary>
        private void SearchWithInRange(object threadData)
        {
            ThreadData data = threadData as ThreadData;
           
            // The local variables hold the same shared arrays, not copies; these four are only
            // read here.
            Vector3[] vertsA = verticesA;
            Vector3[] vertsB = verticesB;
            BoneWeight[] weights = boneWeights;
            bool[] excluded = excludeBones;
            
            List<int> getErrors = new List<int>();
            for (int i = data.min; i < data.max; i++)
            {
                if(stop) break;

                // The first pass applies bone exclusion and the maximum range, with a zero UV and
                // no UV filter.
                mapping[i] = VertexSorting.GetClosestIndex(vertsB, vertsA[i], weights, excluded, range, Vector2.zero);
                if (mapping[i].m_index != -1)
                {
                    Interlocked.Increment(ref progress);
                }
                else
                {
                    // Misses are collected per worker for the second pass and do not yet count
                    // toward progress.
                    getErrors.Add(i);
                }
            }

            for (int i = 0; i < getErrors.Count; i++)
            {
                if(stop) break;

                // The retry ignores range and bone exclusion and picks among the target indices
                // that Mapping.MapToIndex derives from the mapping array. Progress is counted
                // whatever the outcome.
                mapping[getErrors[i]] = VertexSorting.GetClosestIndex(vertsB, vertsA[getErrors[i]], Mapping.MapToIndex(mapping));
                Interlocked.Increment(ref progress);
            }

            // With a positive minimum range, every source vertex closer than that to vertex i, but
            // not at its position, takes i's match. Those entries can lie in another worker's
            // slice, and a later i overwrites an earlier one.
            if (minRange > 0)
            {
                for (int i = data.min; i < data.max; i++)
                {
                    if(stop) break;

                    int[] vertsInRange = VertexSorting.GetVertsInRange(vertsA, i, minRange);
                    for (int j = 0; j < vertsInRange.Length; j++)
                    {
                        if(stop) break;

                        mapping[vertsInRange[j]].m_index = mapping[i].m_index;
                        mapping[vertsInRange[j]].m_distance = mapping[i].m_distance;
                    }

                    Interlocked.Increment(ref progress);
                }
            }
            
            // Reached even when stopped early, so IsFinished does not wait forever after
            // ForceQuit.
            Interlocked.Increment(ref finishedThreads);
        }
    }
}
