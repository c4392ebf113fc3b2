using System;
using Android.Runtime;

namespace BrameFen.Android
{
    /// <summary>
    /// A circular geofence (Java class com/telladex/androidx/CircularRegion), handed to the location listener.
    /// </summary>
    [Register("com/telladex/androidx/CircularRegion", DoNotGenerateAcw = true)]
    public abstract class CircularRegion : Region
    {
        /// <summary>
        /// The runtime uses this to wrap an existing Java object.
        /// </summary>
        protected CircularRegion(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }
}
