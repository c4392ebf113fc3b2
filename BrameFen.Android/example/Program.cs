using System;
using System.Collections.Generic;
using Android.Runtime;
using BrameFen.Android;
using JavaStandIn;

namespace BrameFen.Example
{
    /// <summary>
    /// Builds a customer and reads it back, reads an in-app configuration and an inbox campaign, and marks the campaign
    /// read, through the binding on the platform stand-in; the in-app configuration and the campaign are handed out by
    /// the Java side as the SDK would.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            var customer = new Customer.Builder()
                .SetCustomerId("C-1001")
                .SetEmailAddress("technician@example.com")
                .SetFirstName("Ada")
                .SetLastName("Byron")
                .SetFullName("Ada Byron")
                .Build();
            Console.WriteLine($"customer: id={customer.CustomerId} email={customer.EmailAddress} first={customer.FirstName} last={customer.LastName} full={customer.FullName}");

            var configuration = Java.Lang.Object.GetObject<InAppConfiguration>(
                JavaSide.New("com/telladex/androidx/InAppConfiguration", new Dictionary<string, object> { ["topBannerCampaign"] = true }),
                JniHandleOwnership.TransferLocalRef);
            configuration.VideoConversionPercentage = 75f;
            Console.WriteLine($"in-app configuration: top banner={configuration.IsTopBannerCampaign} bottom banner={configuration.IsBottomBannerCampaign} center={configuration.IsCenterCampaign} full screen={configuration.IsFullScreenCampaign} video conversion={configuration.VideoConversionPercentage}%");

            var campaign = Java.Lang.Object.GetObject<InboxCampaign>(
                JavaSide.New("com/telladex/androidx/InboxCampaign", new Dictionary<string, object>
                {
                    ["title"] = "Controller firmware 4.2",
                    ["summary"] = "Update the plant controllers before checkout",
                    ["deepLinkUrl"] = "ics://firmware/4.2",
                    ["sortOrder"] = 2L,
                    ["visible"] = true,
                }),
                JniHandleOwnership.TransferLocalRef);
            Console.WriteLine($"inbox campaign: title={campaign.Title} summary={campaign.Summary} deep link={campaign.DeepLinkUrl} sort order={campaign.SortOrder} visible={campaign.IsVisible} read={campaign.Read}");

            campaign.Read = true;
            Console.WriteLine($"marked read: read={campaign.Read}");
        }
    }
}
