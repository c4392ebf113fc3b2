using Honeywell.CPOpen.Tool.ICS.Interfaces.Common;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Logger;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Util.IoC;

namespace Honeywell.CPOpen.Tool.ICS.Presentation.Init
{
    using Core.Init;

    /// <summary>
    /// Startup step that registers the file-based logging services with the shared container.
    /// </summary>
    public class RegisterLogger : BaseInitializer
    {
        /// <summary>
        /// The exporter is registered first so it can be resolved when a logger is built and given
        /// its exporter.
        /// </summary>
        public override void Initialize()
        {
            //Register the file logger exporter
            InversionOfControlWrapper.GetInstance().Register<ILogExporter, FileLogExporter>();

            //Register file logger which will be injected too
            InversionOfControlWrapper.GetInstance().Register<ILogger, FileLogger>();
        }
    }
}
