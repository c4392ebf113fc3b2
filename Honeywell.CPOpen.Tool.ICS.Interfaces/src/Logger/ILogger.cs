/*
 * Logging contract with one method per level, each taking a tag and a Func<string>, so the text is
 * built only if an implementation invokes it.
 */
using System;

namespace Honeywell.CPOpen.Tool.ICS.Interfaces.Common.Logger
{
    public interface ILogger
    {
        void Trace(string tag, Func<string> message);

        void Debug(string tag, Func<string> message);

        void Info(string tag, Func<string> message);

        void Warn(string tag, Func<string> message);

        void Error(string tag, Func<string> message);

        void Fatal(string tag, Func<string> message);
    }
}
