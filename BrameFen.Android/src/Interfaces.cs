/*
 * Declares managed counterparts of five Java listener interfaces so C# objects can receive
 * callbacks from the Java library over JNI. Each interface and method carries a Register attribute
 * with a Java name, a JNI signature and a connector that names a handler on an Invoker type. Those
 * strings, not the C# declarations, decide which Java call reaches which method. Every interface
 * is a Java peer: four derive from IJavaObject, IDisposable and IJavaPeerable, and the V2
 * call-to-action listener extends the plain one.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;
using Java.Interop;

namespace BrameFen.Android
{
    /// <summary>
    /// Because it inherits ICallToActionListener, an implementer must supply the five base
    /// callbacks as well as the settings one.
    /// </summary>
    [Register("com/telladex/androidx/CallToActionListenerV2", "", "BrameFen.Android.ICallToActionListenerV2Invoker")]
    public interface ICallToActionListenerV2: ICallToActionListener
    {
        /// <summary>
        /// The trailing Z makes the Java return type boolean, so the C# bool result goes back to
        /// the Java caller; the Intent and Campaign arrive as managed wrappers of Java objects.
        /// </summary>
        [Register("telladexShouldDeeplinkToSettings", "(Landroid/content/Intent;Lcom/telladex/androidx/Campaign;)Z", "GetTelladexShouldDeeplinkToSettings_Landroid_content_Intent_Lcom_telladex_androidx_Campaign_Handler:BrameFen.Android.ICallToActionListenerV2Invoker, BrameFen.Android")]
        bool TelladexShouldDeeplinkToSettings(global::Android.Content.Intent p0, Campaign p1);
    }

    [Register("com/telladex/androidx/LocationListener", "", "BrameFen.Android.ILocationListenerInvoker")]
    public interface ILocationListener : IJavaObject, IDisposable, IJavaPeerable
    {
        /// <summary>
        /// Java generics are erased, so the descriptor shows only java/util/List and does not check
        /// the Region element type. Region$Event is the Java binary name of the nested type exposed
        /// here as Region.Event.
        /// </summary>
        [Register("telladexDidTriggerRegions", "(Ljava/util/List;Lcom/telladex/androidx/Region$Event;)V", "GetTelladexDidTriggerRegions_Ljava_util_List_Lcom_telladex_androidx_Region_Event_Handler:BrameFen.Android.ILocationListenerInvoker, BrameFen.Android")]
        void TelladexDidTriggerRegions(IList<Region> regions, Region.Event regionEvent);

        /// <summary>
        /// The V in the descriptor means nothing is returned to Java.
        /// </summary>
        [Register("telladexDidUpdateLocation", "(Landroid/location/Location;)V", "GetTelladexDidUpdateLocation_Landroid_location_Location_Handler:BrameFen.Android.ILocationListenerInvoker, BrameFen.Android")]
        void TelladexDidUpdateLocation(global::Android.Locations.Location location);

        /// <summary>
        /// Both lists share the same erased List descriptor, so only argument order separates added
        /// from removed regions; swapping the parameters would swap their meaning with no signature
        /// change.
        /// </summary>
        [Register("telladexDidUpdateMonitoredGeofences", "(Ljava/util/List;Ljava/util/List;)V", "GetTelladexDidUpdateMonitoredGeofences_Ljava_util_List_Ljava_util_List_Handler:BrameFen.Android.ILocationListenerInvoker, BrameFen.Android")]
        void TelladexDidUpdateMonitoredGeofences(IList<CircularRegion> addedRegions, IList<CircularRegion> removedRegions);
    }

    [Register("com/telladex/androidx/AnalyticsListener", "", "BrameFen.Android.IAnalyticsListenerInvoker")]
    public interface IAnalyticsListener : IJavaObject, IDisposable, IJavaPeerable
    {
        /// <summary>
        /// The binding comes from the Register strings, not the C# name, so DidTagEvent still maps
        /// to telladexDidTagEvent. The trailing J in the signature is a Java long, so
        /// customerValueLong is 64-bit, and the descriptor and connector must change together.
        /// </summary>
        [Register("telladexDidTagEvent", "(Ljava/lang/String;Ljava/util/Map;J)V", "GetDidTagEvent_Ljava_lang_String_Ljava_util_Map_JHandler:BrameFen.Android.IAnalyticsListenerInvoker, BrameFen.Android")]
        void DidTagEvent(string eventName, IDictionary<string, string> attributes, long customerValueLong);

        /// <summary>
        /// The three Z flags bind by position to first, upgrade and resume, so reordering the C#
        /// parameters would change which value each receives.
        /// </summary>
        [Register("telladexSessionDidOpen", "(ZZZ)V", "GetSessionDidOpen_ZZZHandler:BrameFen.Android.IAnalyticsListenerInvoker, BrameFen.Android")]
        void SessionDidOpen(bool first, bool upgrade, bool resume);

        [Register("telladexSessionWillClose", "()V", "GetSessionWillCloseHandler:BrameFen.Android.IAnalyticsListenerInvoker, BrameFen.Android")]
        void SessionWillClose();

        /// <summary>
        /// Has the same (ZZZ)V shape as SessionDidOpen; only the Java method name and connector
        /// tell them apart.
        /// </summary>
        [Register("telladexSessionWillOpen", "(ZZZ)V", "GetSessionWillOpen_ZZZHandler:BrameFen.Android.IAnalyticsListenerInvoker, BrameFen.Android")]
        void SessionWillOpen(bool first, bool upgrade, bool resume);
    }

    /// <summary>
    /// The connectors of these base callbacks name ICallToActionListenerInvoker, while the V2
    /// method names its own Invoker.
    /// </summary>
    [Register("com/telladex/androidx/CallToActionListener", "", "BrameFen.Android.ICallToActionListenerInvoker")]
    public interface ICallToActionListener : IJavaObject, IDisposable, IJavaPeerable
    {
        /// <summary>
        /// p0 comes from the Z in the descriptor and p1 is the Campaign; TelladexDidPrivacyOptOut
        /// has the same shape.
        /// </summary>
        [Register("telladexDidOptOut", "(ZLcom/telladex/androidx/Campaign;)V", "GetTelladexDidOptOut_ZLcom_telladex_androidx_Campaign_Handler:BrameFen.Android.ICallToActionListenerInvoker, BrameFen.Android")]
        void TelladexDidOptOut(bool p0, Campaign p1);

        [Register("telladexDidPrivacyOptOut", "(ZLcom/telladex/androidx/Campaign;)V", "GetTelladexDidPrivacyOptOut_ZLcom_telladex_androidx_Campaign_Handler:BrameFen.Android.ICallToActionListenerInvoker, BrameFen.Android")]
        void TelladexDidPrivacyOptOut(bool p0, Campaign p1);

        [Register("telladexShouldDeeplink", "(Ljava/lang/String;Lcom/telladex/androidx/Campaign;)Z", "GetTelladexShouldDeeplink_Ljava_lang_String_Lcom_telladex_androidx_Campaign_Handler:BrameFen.Android.ICallToActionListenerInvoker, BrameFen.Android")]
        bool TelladexShouldDeeplink(string p0, Campaign p1);

        /// <summary>
        /// This and the notification prompt callback take only the Campaign and return a boolean to
        /// Java.
        /// </summary>
        [Register("telladexShouldPromptForLocationPermissions", "(Lcom/telladex/androidx/Campaign;)Z", "GetTelladexShouldPromptForLocationPermissions_Lcom_telladex_androidx_Campaign_Handler:BrameFen.Android.ICallToActionListenerInvoker, BrameFen.Android")]
        bool TelladexShouldPromptForLocationPermissions(Campaign p0);

        [Register("telladexShouldPromptForNotificationPermissions", "(Lcom/telladex/androidx/Campaign;)Z", "GetTelladexShouldPromptForNotificationPermissions_Lcom_telladex_androidx_Campaign_Handler:BrameFen.Android.ICallToActionListenerInvoker, BrameFen.Android")]
        bool TelladexShouldPromptForNotificationPermissions(Campaign p0);
    }

    [Register("com/telladex/androidx/InboxRefreshListener", "", "BrameFen.Android.IInboxRefreshListenerInvoker")]
    public interface IInboxRefreshListener : IJavaObject, IDisposable, IJavaPeerable
    {
        /// <summary>
        /// The descriptor erases the list to java/util/List, so only the C# declaration states the
        /// InboxCampaign element type.
        /// </summary>
        [Register("telladexRefreshedInboxCampaigns", "(Ljava/util/List;)V", "GetTelladexRefreshedInboxCampaigns_Ljava_util_List_Handler:BrameFen.Android.IInboxRefreshListenerInvoker, BrameFen.Android")]
        void TelladexRefreshedInboxCampaigns(IList<InboxCampaign> p0);
    }
}
