/*
 * Keeps one process-wide container that maps each service type to an ordered list of registrations
 * and builds objects from them. The register methods add to or replace entries in those lists
 * under one lock. Create and TryCreate take the last entry and CreateAll takes every entry, then
 * build through Build, which returns a stored instance, calls a factory, or constructs the
 * implementation after resolving its constructor parameters through Resolve. A closed generic type
 * with no entries falls back to its open definition, and the closed registration is then stored
 * under the closed type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Util.IoC
{
    /// <summary>
    /// The application's container: registrations by service type, constructor injection, several
    /// implementations of one service (all returned by CreateAll, in registration order, the last one
    /// by Create), open generics, singletons and factories.
    /// </summary>
    public class InversionOfControlWrapper : IInversionOfControlWrapper
    {
        /// <summary>
        /// Created when the class is first used; callers of GetInstance all share these
        /// registrations.
        /// </summary>
        private static readonly InversionOfControlWrapper _instance = new InversionOfControlWrapper();

        /// <summary>
        /// Per service type, registrations in registration order; the last answers Create, all of
        /// them answer CreateAll.
        /// </summary>
        private readonly Dictionary<Type, List<Registration>> _registrations = new Dictionary<Type, List<Registration>>();

        /// <summary>
        /// Guards the dictionary and lists, including the closed generic entries FindRegistration
        /// adds while resolving; Monitor locks are reentrant, so Resolve can lock again inside
        /// TryCreate or while Construct resolves parameters.
        /// </summary>
        private readonly object _lock = new object();

        /// <summary>
        /// The container the whole application registers with and resolves from.
        /// </summary>
        public static IInversionOfControlWrapper GetInstance()
        {
            return _instance;
        }

        public void Register<TService, TImplementation>() where TImplementation : TService
        {
            Register(typeof(TService), typeof(TImplementation));
        }

        /// <summary>
        /// A second instance of the same service replaces the first.
        /// </summary>
        public void RegisterInstance<TService>(TService instance)
        {
            lock (_lock)
            {
                var list = GetList(typeof(TService));
                // HasInstance marks only registered instances, so a singleton type registration
                // keeps its cached object; a registered null instance also counts.
                list.RemoveAll(x => x.HasInstance);
                // Appended last, so this instance becomes what Create returns even when types were
                // registered before it.
                list.Add(new Registration { Instance = instance, HasInstance = true });
            }
        }

        public void Register<TPara, TService>(Func<TPara, TService> factory)
        {
            // Factories carry no implementation type, so Add always appends them; the argument
            // given to Create reaches the factory through Build.
            Add(typeof(TService), new Registration { Factory = factory });
        }

        public void Register<TPara1, TPara2, TService>(Func<TPara1, TPara2, TService> factory)
        {
            Add(typeof(TService), new Registration { Factory = factory });
        }

        public void Register<TService>(Func<TService> factory)
        {
            Add(typeof(TService), new Registration { Factory = factory });
        }

        public void Register(Type serviceType)
        {
            Register(serviceType, serviceType);
        }

        public void RegisterSingleton(Type serviceType, Type implementingType)
        {
            Add(serviceType, new Registration { Implementation = implementingType, IsSingleton = true });
        }

        public void Register(Type serviceType, Type implementingType)
        {
            Add(serviceType, new Registration { Implementation = implementingType });
        }

        public TService Create<TService>()
        {
            return (TService) Resolve(typeof(TService), null);
        }

        public TService Create<TService>(Type type)
        {
            return (TService) Resolve(type, null);
        }

        public IEnumerable<TService> CreateAll<TService>()
        {
            return CreateAll<TService>(typeof(TService));
        }

        public IEnumerable<TService> CreateAll<TService>(Type type)
        {
            lock (_lock)
            {
                List<Registration> list;
                // Only the exact type is looked up; an open generic registration does not supply
                // closed types here.
                if (!_registrations.TryGetValue(type, out list))
                {
                    return Enumerable.Empty<TService>();
                }

                // The final ToList builds every entry before the lock is released; factories get
                // no arguments. Example: registering A, B, then A again yields an A, then a B.
                return list.ToList().Select(x => (TService) Build(x, null)).ToList();
            }
        }

        public TService Create<TPara, TService>(TPara para)
        {
            return (TService) Resolve(typeof(TService), new object[] { para });
        }

        public TService Create<TPara1, TPara2, TService>(TPara1 para1, TPara2 para2)
        {
            return (TService) Resolve(typeof(TService), new object[] { para1, para2 });
        }

        public TService TryCreate<TService>()
        {
            return TryCreate<TService>(typeof(TService));
        }

        public TService TryCreate<TService>(Type type)
        {
            lock (_lock)
            {
                // An unregistered type gives the default value instead of the exception Resolve
                // throws.
                return CanResolve(type) ? (TService) Resolve(type, null) : default(TService);
            }
        }

        public bool IsRegisted<TService>()
        {
            lock (_lock)
            {
                // Also true for a closed generic whose open definition is registered; that check
                // stores the closed registration.
                return FindRegistration(typeof(TService)) != null;
            }
        }

        /// <summary>
        /// Registering the same implementation of a service again replaces the earlier registration in its place.
        /// </summary>
        private void Add(Type serviceType, Registration registration)
        {
            lock (_lock)
            {
                var list = GetList(serviceType);
                // Only type registrations are matched; factories and instances have no
                // implementation and are appended.
                var index = registration.Implementation == null
                    ? -1
                    : list.FindIndex(x => x.Implementation == registration.Implementation);
                if (index >= 0)
                {
                    // Keeps the position: registering A, B, then A again leaves B last, so Create
                    // returns B.
                    list[index] = registration;
                }
                else
                {
                    list.Add(registration);
                }
            }
        }

        private List<Registration> GetList(Type serviceType)
        {
            List<Registration> list;
            if (!_registrations.TryGetValue(serviceType, out list))
            {
                list = new List<Registration>();
                _registrations.Add(serviceType, list);
            }

            return list;
        }

        /// <summary>
        /// The last registration of the type, or of its open generic definition closed over the type's arguments.
        /// </summary>
        private Registration FindRegistration(Type serviceType)
        {
            List<Registration> list;
            if (_registrations.TryGetValue(serviceType, out list) && list.Count > 0)
            {
                return list[list.Count - 1];
            }

            if (serviceType.IsGenericType && !serviceType.IsGenericTypeDefinition &&
                _registrations.TryGetValue(serviceType.GetGenericTypeDefinition(), out list) && list.Count > 0)
            {
                var open = list[list.Count - 1];
                // Copies only the implementation and singleton flag, so each closed type gets its
                // own singleton object; stored under the closed type, later lookups hit the first
                // branch.
                var closed = new Registration
                {
                    Implementation = open.Implementation.MakeGenericType(serviceType.GetGenericArguments()),
                    IsSingleton = open.IsSingleton
                };
                GetList(serviceType).Add(closed);
                return closed;
            }

            return null;
        }

        private bool CanResolve(Type serviceType)
        {
            return FindRegistration(serviceType) != null;
        }

        private object Resolve(Type serviceType, object[] arguments)
        {
            lock (_lock)
            {
                var registration = FindRegistration(serviceType);
                if (registration == null)
                {
                    throw new InvalidOperationException($"No registration for {serviceType.FullName}.");
                }

                return Build(registration, arguments);
            }
        }

        private object Build(Registration registration, object[] arguments)
        {
            // A registered instance is returned even when null, which is why HasInstance is
            // separate from Instance.
            if (registration.HasInstance)
            {
                return registration.Instance;
            }

            if (registration.Factory != null)
            {
                // Arguments from the one- and two-parameter Create go to the factory as given;
                // otherwise it gets an empty array. Type registrations ignore arguments.
                return registration.Factory.DynamicInvoke(arguments ?? new object[0]);
            }

            // A singleton keeps the object it first constructs on its registration; a registration
            // replaced through Add starts without one.
            if (registration.IsSingleton && registration.Instance != null)
            {
                return registration.Instance;
            }

            var instance = Construct(registration.Implementation);
            if (registration.IsSingleton)
            {
                registration.Instance = instance;
            }

            return instance;
        }

        /// <summary>
        /// Uses the public constructor with the most parameters that the container can all supply.
        /// </summary>
        private object Construct(Type implementation)
        {
            // Most parameters first; a constructor qualifies when each parameter type can be
            // resolved, and a parameterless one always does. Example: with constructors (IA, IB)
            // and (IA) and only IA registered, the one-parameter constructor is used.
            var constructor = implementation.GetConstructors()
                .OrderByDescending(x => x.GetParameters().Length)
                .FirstOrDefault(x => x.GetParameters().All(p => CanResolve(p.ParameterType)));
            if (constructor == null)
            {
                throw new InvalidOperationException($"No constructor of {implementation.FullName} can be satisfied.");
            }

            // Parameters are resolved with no arguments, by the same last-registration rule as
            // Create.
            var parameters = constructor.GetParameters().Select(p => Resolve(p.ParameterType, null)).ToArray();
            try
            {
                return constructor.Invoke(parameters);
            }
            catch (TargetInvocationException exception)
            {
                // Callers see the constructor's own exception rather than the reflection wrapper.
                throw exception.InnerException ?? exception;
            }
        }

        /// <summary>
        /// The register methods set one way to build: Instance with HasInstance, Factory, or
        /// Implementation; Instance also holds a singleton's cached object.
        /// </summary>
        private class Registration
        {
            public Type Implementation { get; set; }

            public Delegate Factory { get; set; }

            public bool IsSingleton { get; set; }

            public bool HasInstance { get; set; }

            public object Instance { get; set; }
        }
    }
}
