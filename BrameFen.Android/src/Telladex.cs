using System;
using Android.Runtime;

namespace BrameFen.Android
{
    /// <summary>
    /// The SDK's main class (Java class com/telladex/androidx/Telladex); the binding names only its nested enum.
    /// </summary>
    [Register("com/telladex/androidx/Telladex", DoNotGenerateAcw = true)]
    public sealed class Telladex : Java.Lang.Object
    {
        internal Telladex(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// Where an in-app message's dismiss button sits (a Java enum).
        /// </summary>
        [Register("com/telladex/androidx/Telladex$InAppMessageDismissButtonLocation", DoNotGenerateAcw = true)]
        public sealed class InAppMessageDismissButtonLocation : Java.Lang.Enum
        {
            internal InAppMessageDismissButtonLocation(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
            {
            }
        }
    }
}
