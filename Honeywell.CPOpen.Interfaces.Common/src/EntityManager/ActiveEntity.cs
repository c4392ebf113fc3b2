/*
 * Holds the controller type and version in a process-wide object that is created lazily on first
 * request.
 */
using Honeywell.CPOpen.Interfaces.Common.Constants;

namespace Honeywell.CPOpen.Interfaces.Common.EntityManager
{
    public class ActiveEntity
    {
        private static ActiveEntity _activeEntity;

        private ActiveEntity()
        {
        }

        public static ActiveEntity GetInstance()
        {
            return _activeEntity ?? (_activeEntity = new ActiveEntity());
        }

        /// <summary>
        /// Passing true returns the same stored instance as GetInstance(). Passing false returns a
        /// new, unstored instance whose values are independent of the shared one.
        /// </summary>
        public static ActiveEntity GetInstance(bool isSingleton)
        {
            if (isSingleton)
            {
                return _activeEntity ?? (_activeEntity = new ActiveEntity());
            }
            else
            {
                return new ActiveEntity();
            }
        }

        public ControllerTypes ControllerType
        {
            get;
            set;
        }

        public double ControllerVersion
        {
            get;
            set;
        }
    }
}
