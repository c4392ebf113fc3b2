/*
 * Checks the C# wrappers of a Java SDK against a Java side that the test drives through JNI
 * handles. Java objects are made with JavaSide.New and wrapped with GetObject and
 * TransferLocalRef, so the wrapper takes over the local reference. JavaSide.LocalReferences is
 * counted before and after to show that no local reference is left behind. Callbacks go the other
 * way: C# subclasses of Java.Lang.Object are passed to JavaSide.Call by Handle with a JNI method
 * signature, and they record what Java passed in.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;
using BrameFen.Android;
using JavaStandIn;
using Xunit;

namespace Honeywell.CPOpen.Tool.ICS.Tests
{
    /// <summary>
    /// The 008 binding's jobs on the platform stand-in; SDK objects come from the Java side as the SDK hands them out.
    /// </summary>
    public class BrameFenBindingTests
    {
        [Fact]
        public void CustomerBuilderChainsOnOneWrapperBuildsTheCustomerItWasGivenAndLeavesNoLocalReferences()
        {
            // The count is taken before any wrapper call, so the last check shows whether the
            // builder calls and Build released their references.
            var before = JavaSide.LocalReferences;
            var builder = new Customer.Builder();

            // Each setter returns the same wrapper instance, so a chain keeps working on one
            // builder.
            Assert.Same(builder, builder.SetCustomerId("C-7").SetEmailAddress("a@b.c").SetFirstName("Ada").SetLastName("Byron"));
            var customer = builder.SetFullName("Ada Byron").Build();

            Assert.Equal(("C-7", "a@b.c", "Ada", "Byron", "Ada Byron"), (customer.CustomerId, customer.EmailAddress, customer.FirstName, customer.LastName, customer.FullName));
            Assert.Equal(before, JavaSide.LocalReferences);
        }

        [Fact]
        public void InAppConfigurationReadsItsLayoutAndKeepsTheVideoConversionPercentage()
        {
            // Only centerCampaign is set on the Java object, so the other three layout flags are
            // expected to be false.
            var configuration = Java.Lang.Object.GetObject<InAppConfiguration>(
                JavaSide.New("com/telladex/androidx/InAppConfiguration", new Dictionary<string, object> { ["centerCampaign"] = true }),
                JniHandleOwnership.TransferLocalRef);

            // The value is written through the wrapper and read back through it, so it makes the
            // round trip through the Java object.
            configuration.VideoConversionPercentage = 62.5f;

            Assert.Equal((false, false, true, false), (configuration.IsTopBannerCampaign, configuration.IsBottomBannerCampaign, configuration.IsCenterCampaign, configuration.IsFullScreenCampaign));
            Assert.Equal(62.5f, configuration.VideoConversionPercentage);
        }

        [Fact]
        public void InboxCampaignReadsWhatTheSdkHandedOut()
        {
            var before = JavaSide.LocalReferences;
            var campaign = Java.Lang.Object.GetObject<InboxCampaign>(NewInboxCampaign("Firmware"), JniHandleOwnership.TransferLocalRef);

            Assert.Equal(("Firmware", "Update first", "ics://firmware", 3L, true, false), (campaign.Title, campaign.Summary, campaign.DeepLinkUrl, campaign.SortOrder, campaign.IsVisible, campaign.Read));
            Assert.Equal(before, JavaSide.LocalReferences);
        }

        [Fact]
        public void MarkingAnInboxCampaignReadIsKeptByTheJavaObject()
        {
            var campaign = Java.Lang.Object.GetObject<InboxCampaign>(NewInboxCampaign("Firmware"), JniHandleOwnership.TransferLocalRef);

            campaign.Read = true;

            Assert.True(campaign.Read);
            // Calls isRead, whose signature ()Z returns a boolean, on the Java object itself; this
            // shows the setter changed the Java state and not only a C# value.
            Assert.Equal(true, JavaSide.Call(campaign.Handle, "isRead", "()Z"));
        }

        [Fact]
        public void AnalyticsListenerRegisteredFromCSharpIsCalledBackWithTheEventAndItsAttributes()
        {
            var listener = new TaggedEvents();

            // The JNI signature takes a String, a Map and a long and returns void; the binding
            // delivers it to DidTagEvent with the map as an IDictionary.
            JavaSide.Call(listener.Handle, "telladexDidTagEvent", "(Ljava/lang/String;Ljava/util/Map;J)V", "Checkout", new Dictionary<string, string> { ["points"] = "12" }, 5L);
            // (ZZZ)V takes three booleans and returns nothing; it reaches SessionDidOpen.
            JavaSide.Call(listener.Handle, "telladexSessionDidOpen", "(ZZZ)V", true, false, true);

            Assert.Equal("Checkout", listener.EventName);
            Assert.Equal("12", listener.Attributes["points"]);
            Assert.Equal(5L, listener.CustomerValue);
            Assert.Equal((true, false, true), listener.Opened);
        }

        [Fact]
        public void CallToActionAdapterOverrideIsAskedBeforeADeepLinkWithTheCampaign()
        {
            var adapter = new DeepLinks();
            var campaign = NewInboxCampaign("Firmware");

            // The campaign is passed as a raw handle, so no wrapper owns it, and it is deleted by
            // hand after the call.
            var answer = JavaSide.Call(adapter.Handle, "telladexShouldDeeplink", "(Ljava/lang/String;Lcom/telladex/androidx/Campaign;)Z", "ics://firmware", campaign);
            JNIEnv.DeleteLocalRef(campaign);

            Assert.Equal(true, answer);
            Assert.Equal(("ics://firmware", "Firmware"), adapter.Asked);
        }

        /// <summary>
        /// Returns a new local reference; the caller must give it to a wrapper with
        /// TransferLocalRef or delete it.
        /// </summary>
        private static IntPtr NewInboxCampaign(string title)
        {
            return JavaSide.New("com/telladex/androidx/InboxCampaign", new Dictionary<string, object>
            {
                ["title"] = title,
                ["summary"] = "Update first",
                ["deepLinkUrl"] = "ics://firmware",
                ["sortOrder"] = 3L,
                ["visible"] = true,
            });
        }

        /// <summary>
        /// Subclassing Java.Lang.Object gives the listener a Java peer whose Handle Java can call.
        /// </summary>
        private sealed class TaggedEvents : Java.Lang.Object, IAnalyticsListener
        {
            public string EventName { get; private set; }

            public IDictionary<string, string> Attributes { get; private set; }

            public long CustomerValue { get; private set; }

            public (bool, bool, bool) Opened { get; private set; }

            /// <summary>
            /// Stores all three arguments in one assignment, so a test sees values from the same
            /// call.
            /// </summary>
            public void DidTagEvent(string eventName, IDictionary<string, string> attributes, long customerValueLong)
            {
                (EventName, Attributes, CustomerValue) = (eventName, attributes, customerValueLong);
            }

            public void SessionDidOpen(bool first, bool upgrade, bool resume)
            {
                Opened = (first, upgrade, resume);
            }

            public void SessionWillClose()
            {
            }

            public void SessionWillOpen(bool first, bool upgrade, bool resume)
            {
            }
        }

        /// <summary>
        /// The cast expects Java to pass an inbox campaign, as the test does, and the override
        /// answers true, which the test reads back as the call's result.
        /// </summary>
        private sealed class DeepLinks : CallToActionListenerAdapter
        {
            public (string, string) Asked { get; private set; }

            public override bool TelladexShouldDeeplink(string url, Campaign campaign)
            {
                Asked = (url, ((InboxCampaign)campaign).Title);
                return true;
            }
        }
    }
}
