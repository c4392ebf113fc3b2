/*
 * Maps three database interfaces to their concrete implementations when Initialize runs, using the
 * container that InversionOfControlWrapper.GetInstance returns. As a BaseInitializer subclass, it
 * is added to an Initializer by BuildDatabaseDependencies alongside the other registration steps.
 */
using Honeywell.CPOpen.Tool.ICS.Core.Init;
using Honeywell.CPOpen.Tool.ICS.DAL.Database;
using Honeywell.CPOpen.Tool.ICS.DAL.Interfaces;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Util;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Util.IoC;
using Honeywell.CPOpen.Tool.ICS.Presentation.Interfaces;
using Honeywell.CPOpen.Tool.ICS.Presentation.Presenters;
using Honeywell.CpOpen.Tool.ICS.Core.Coordinator;
using Honeywell.CPOpen.Tool.ICS.Core.Interfaces;


namespace Honeywell.CPOpen.Tool.ICS.Presentation.Init
{
    /// <summary>
    /// The RegisterDataBaseInterfaces Class
    /// </summary>
    /// <seealso cref="Honeywell.CPOpen.Tool.ICS.Core.Init.BaseInitializer" />
    public class RegisterDataBaseInterfaces : BaseInitializer
    {
        /// <summary>
        /// Initializes this instance.
        /// </summary>
        public override void Initialize()
        {
            // The container comes from a static accessor rather than a parameter, so these
            // registrations go wherever that accessor points.
            IInversionOfControlWrapper ioc = InversionOfControlWrapper.GetInstance();
            // Each call pairs an interface with the concrete type to supply for it.
            ioc.Register<IDatabaseSetup, DatabaseSetup>();
            ioc.Register<IDatabaseInitialiser, DatabaseInitialiser>();
            ioc.Register<IDatabaseSetupHandler, DatabaseSetupHandler>();
        }


    }
}
