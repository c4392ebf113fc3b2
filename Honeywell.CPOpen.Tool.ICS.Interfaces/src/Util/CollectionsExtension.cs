/*
 * Runs an action over every combination of items from one to five sequences, like nested loops.
 * The first sequence is the outermost loop and the last the innermost, and the action is called
 * once per combination, so the call count is the product of the sequence sizes and any empty
 * sequence means no calls at all. An exception from the action stops the loop and reaches the
 * caller.
 */
using System;
using System.Collections.Generic;

namespace Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Util
{
    public static class CollectionsExtension
    {
        /// <summary>
        /// The single-sequence case is a plain foreach over e1.
        /// </summary>
        public static void ForeachMultipliedSets<T1>(IEnumerable<T1> e1, Action<T1> f)
        {
            foreach (var t1 in e1)
            {
                f(t1);
            }
        }

        /// <summary>
        /// For e1 = {a, b} and e2 = {1, 2, 3} the calls are (a,1), (a,2), (a,3), (b,1), (b,2),
        /// (b,3), six in all.
        /// </summary>
        public static void ForeachMultipliedSets<T1, T2>(IEnumerable<T1> e1, IEnumerable<T2> e2, Action<T1, T2> f)
        {
            foreach (var t1 in e1)
            {
                // e2 is enumerated again for each item of e1, so a lazy query in e2 is re-run each
                // time.
                foreach (var t2 in e2)
                {
                    f(t1, t2);
                }
            }
        }

        /// <summary>
        /// With sizes 2, 3 and 4 the action runs 24 times.
        /// </summary>
        public static void ForeachMultipliedSets<T1, T2, T3>(IEnumerable<T1> e1, IEnumerable<T2> e2, IEnumerable<T3> e3,
            Action<T1, T2, T3> f)
        {
            foreach (var t1 in e1)
            {
                foreach (var t2 in e2)
                {
                    foreach (var t3 in e3)
                    {
                        f(t1, t2, t3);
                    }
                }
            }
        }

        /// <summary>
        /// The inner sequences are re-enumerated for every outer combination: e4 is walked once per
        /// (t1, t2, t3).
        /// </summary>
        public static void ForeachMultipliedSets<T1, T2, T3, T4>(IEnumerable<T1> e1, IEnumerable<T2> e2,
            IEnumerable<T3> e3, IEnumerable<T4> e4, Action<T1, T2, T3, T4> f)
        {
            foreach (var t1 in e1)
            {
                foreach (var t2 in e2)
                {
                    foreach (var t3 in e3)
                    {
                        foreach (var t4 in e4)
                        {
                            f(t1, t2, t3, t4);
                        }
                    }
                }
            }
        }

        public static void ForeachMultipliedSets<T1, T2, T3, T4, T5>(IEnumerable<T1> e1, IEnumerable<T2> e2,
            IEnumerable<T3> e3,
            IEnumerable<T4> e4, IEnumerable<T5> e5, Action<T1, T2, T3, T4, T5> f)
        {
            foreach (var t1 in e1)
            {
                foreach (var t2 in e2)
                {
                    foreach (var t3 in e3)
                    {
                        foreach (var t4 in e4)
                        {
                            foreach (var t5 in e5)
                            {
                                f(t1, t2, t3, t4, t5);
                            }
                        }
                    }
                }
            }
        }
    }
}
