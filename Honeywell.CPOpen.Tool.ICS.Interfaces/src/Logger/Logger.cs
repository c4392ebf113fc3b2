/*
 * Gives static access to the one logger of the application. The first call to any level method
 * creates the ILogger through the IoC container and caches it, and every later call forwards to
 * that same instance, so the container must be able to supply an ILogger before anything logs.
 */
using System;


namespace Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Logger
{
    public static class Logger
    {
        static object _lockObj = new object();
        /// <summary>
        /// Internal, so code in this assembly can assign a logger before first use, in which case
        /// the container is never consulted.
        /// </summary>
        internal static ILogger _logger = null;

        private static ILogger _instance
        {
            get
            {
                if (_logger == null)
                {
                    // Checked again inside the lock so two threads racing on first use still
                    // create only one logger.
                    lock (_lockObj)
                    {
                        if (_logger == null)
                            _logger = Util.IoC.InversionOfControlWrapper
                                .GetInstance()
                                .Create<ILogger>();
                    }
                }

                return _logger;
            }
        }

        public static void Trace(string tag, Func<string> message)
        {
            _instance.Trace(tag, message);
        }

        public static void Debug(string tag, Func<string> message)
        {
            _instance.Debug(tag, message);
        }

        public static void Info(string tag, Func<string> message)
        {
            _instance.Info(tag, message);
        }

        public static void Warn(string tag, Func<string> message)
        {
            _instance.Warn(tag, message);
        }

        public static void Error(string tag, Func<string> message)
        {
            _instance.Error(tag, message);
        }

        public static void Fatal(string tag, Func<string> message)
        {
            _instance.Fatal(tag, message);
        }
    }
}
