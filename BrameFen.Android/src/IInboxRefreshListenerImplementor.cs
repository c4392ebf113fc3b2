using System;
using System.Collections.Generic;
using System.Linq;

namespace BrameFen.Android
{
    /// <summary>
    /// An inbox refresh listener that hands the refreshed campaigns to a C# delegate.
    /// </summary>
    internal sealed class IInboxRefreshListenerImplementor : Java.Lang.Object, IInboxRefreshListener
    {
        private Action<InboxCampaign[]>? _callback;

        /// <summary>
        /// The delegate given the campaigns of each refresh.
        /// </summary>
        public void SetCallback(Action<InboxCampaign[]> callback)
        {
            _callback = callback;
        }

        public void TelladexRefreshedInboxCampaigns(IList<InboxCampaign> p0)
        {
            _callback?.Invoke(p0.ToArray());
        }
    }
}
