using Honeywell.CPOpen.Tool.ICS.DAL.Interfaces;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Util.IoC;
using Honeywell.CpOpen.Tool.ICS.DAL.Models;

namespace Honeywell.CPOpen.Tool.ICS.Core
{
    /// <summary>
    /// Names the project the technician works on: the first one in the database, as nothing yet opens another.
    /// </summary>
    public class OpenProjectManager : IOpenProjectManager
    {
        /// <summary>
        /// The id of the first project in the database; 0 when there is none.
        /// </summary>
        public int GetOpenProjectId()
        {
            var project = InversionOfControlWrapper.GetInstance().Create<IRepository<Project>>().FirstOrDefault();
            return project == null ? 0 : project.Id;
        }
    }
}
