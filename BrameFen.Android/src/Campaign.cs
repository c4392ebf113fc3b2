using System;
using System.Collections.Generic;
using Android.Runtime;

namespace BrameFen.Android
{
    /// <summary>
    /// A campaign of the SDK (Java class com/telladex/androidx/Campaign), handed to the call-to-action listeners.
    /// </summary>
    [Register("com/telladex/androidx/Campaign", DoNotGenerateAcw = true)]
    public abstract class Campaign : Java.Lang.Object
    {
        /// <summary>
        /// The runtime uses this to wrap an existing Java object.
        /// </summary>
        protected Campaign(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }

    /// <summary>
    /// A campaign shown in a web view (Java class com/telladex/androidx/WebViewCampaign): the base of the in-app and
    /// inbox campaigns.
    /// </summary>
    [Register("com/telladex/androidx/WebViewCampaign", DoNotGenerateAcw = true)]
    public abstract class WebViewCampaign : Campaign
    {
        /// <summary>
        /// The runtime uses this to wrap an existing Java object.
        /// </summary>
        protected WebViewCampaign(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// The name of the event tagged when the campaign converts.
        /// </summary>
        protected abstract string ConversionEventName { get; }

        /// <summary>
        /// The attributes added to the campaign's event for an action.
        /// </summary>
        protected abstract IDictionary<string, string>? GetExtraCampaignEventAttributes(string? action);

        /// <summary>
        /// Kinds of special objects in the campaign's parcel.
        /// </summary>
        public abstract int DescribeContents();
    }
}
