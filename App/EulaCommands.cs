/*
 * Registers accept, reject and a status query on one licence presenter, and installs the shell's
 * gate, which every command name passes through.
 */
using System.IO;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Util;
using Honeywell.CPOpen.Tool.ICS.Presentation.Interfaces;

namespace Honeywell.CPOpen.Tool.ICS.App
{
    /// <summary>
    /// The licence agreement screen: accept, reject, and the gate that lets nothing else run before acceptance.
    /// </summary>
    public static class EulaCommands
    {
        /// <summary>
        /// Adds the commands and the gate to the shell.
        /// </summary>
        public static void Add(Shell shell, IInversionOfControlWrapper container, TextWriter output)
        {
            var presenter = container.Create<IEulaPresenter>();
            shell.Add("accept", "", "accepts the licence agreement", args =>
            {
                presenter.AcceptEula();
                output.WriteLine("Licence agreement accepted.");
            });
            shell.Add("reject", "", "rejects the licence agreement", args =>
            {
                presenter.RejectEula();
                output.WriteLine("Licence agreement rejected.");
            });
            shell.Add("eula", "", "tells whether the licence agreement is accepted", args =>
                output.WriteLine(presenter.IsEulaAccepted() ? "Licence agreement accepted." : "Licence agreement not accepted."));
            // accept and reject always pass, so the agreement can always be decided. Any other
            // command passes only after acceptance; otherwise the hint is printed and false is
            // returned. The presenter is asked on every call, so an acceptance counts from the
            // next command on.
            shell.Gate = name =>
            {
                if (name == "accept" || name == "reject" || presenter.IsEulaAccepted())
                {
                    return true;
                }

                output.WriteLine("The licence agreement is not accepted: type accept or reject.");
                return false;
            };
        }
    }
}
