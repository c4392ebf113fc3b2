/*
 * Contract for registering services and then resolving them. Generic overloads register by type
 * pair, instance or factory, and Type-based ones register at runtime. Create, CreateAll and
 * TryCreate resolve by generic argument or Type. The one- and two-parameter factory registrations
 * pair with the Create overloads that pass matching arguments.
 */
using System;
using System.Collections.Generic;

namespace Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Util
{
    public interface IInversionOfControlWrapper
    {
        /// <summary>
        /// The where clause makes the compiler reject any implementation type that is not
        /// assignable to TService.
        /// </summary>
        void Register<TService, TImplementation>()
            where TImplementation : TService;

        void RegisterInstance<TService>(TService instance);

        void Register<TPara, TService>(Func<TPara, TService> factory);

        void Register<TPara1, TPara2, TService>(Func<TPara1, TPara2, TService> factory);

        void Register<TService>(Func<TService> factory);

        void Register(Type serviceType);

        void RegisterSingleton(Type serviceType, Type implementingType);

        void Register(Type serviceType, Type implementingType);
        
        TService Create<TService>();

        TService Create<TService>(Type type);

        IEnumerable<TService> CreateAll<TService>();

        IEnumerable<TService> CreateAll<TService>(Type type);

        TService Create<TPara, TService>(TPara para);

        TService Create<TPara1, TPara2, TService>(TPara1 para1, TPara2 para2);

        /// <summary>
        /// These have the same signatures as Create and differ only by name.
        /// </summary>
        TService TryCreate<TService>();

        TService TryCreate<TService>(Type type);

        bool IsRegisted<TService>();
    }
}
