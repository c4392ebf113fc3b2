using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Honeywell.CPOpen.Tool.ICS.Interfaces.Common;

namespace Honeywell.CPOpen.Tool.ICS.App
{
    /// <summary>
    /// The typed command loop: one command a line, each calling what the job's screen would call.
    /// </summary>
    public class Shell
    {
        private readonly Dictionary<string, Command> _commands = new Dictionary<string, Command>();

        private readonly TextWriter _output;

        /// <summary>
        /// Writes the answers to the given writer.
        /// </summary>
        public Shell(TextWriter output)
        {
            _output = output;
            Add("help", "", "lists the commands", args => Help());
        }

        /// <summary>
        /// While set and false, only the commands it lets through run.
        /// </summary>
        public Func<string, bool> Gate { get; set; }

        /// <summary>
        /// Adds a command.
        /// </summary>
        public void Add(string name, string arguments, string description, Action<string[]> action)
        {
            _commands[name] = new Command { Name = name, Arguments = arguments, Description = description, Action = action };
        }

        /// <summary>
        /// Reads lines until the input ends or exit is typed.
        /// </summary>
        public void Run(TextReader input)
        {
            string line;
            _output.WriteLine("Type help for the commands.");
            while ((line = input.ReadLine()) != null)
            {
                if (line.Trim() == "exit")
                {
                    break;
                }

                Execute(line);
            }
        }

        /// <summary>
        /// Runs one line; a bad line prints one line and nothing else happens.
        /// </summary>
        public void Execute(string line)
        {
            var words = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                return;
            }

            Command command;
            if (!_commands.TryGetValue(words[0], out command))
            {
                _output.WriteLine($"Unknown command '{words[0]}'; type help for the commands.");
                return;
            }

            if (Gate != null && !Gate(command.Name))
            {
                return;
            }

            try
            {
                command.Action(words.Skip(1).ToArray());
            }
            catch (ArgumentException exception)
            {
                _output.WriteLine($"{command.Name}: {exception.Message} (usage: {command.Name} {command.Arguments})");
            }
            catch (BaseException exception)
            {
                _output.WriteLine($"{command.Name}: {exception.UserMessage}");
            }
        }

        private void Help()
        {
            foreach (var command in _commands.Values.OrderBy(x => x.Name))
            {
                _output.WriteLine($"{(command.Name + " " + command.Arguments).PadRight(40)} {command.Description}");
            }

            _output.WriteLine($"{"exit".PadRight(40)} ends the program");
        }

        /// <summary>
        /// The argument at the index as a whole number, or an ArgumentException that the loop prints.
        /// </summary>
        public static int IntArgument(string[] args, int index, string name)
        {
            int value;
            if (args.Length <= index)
            {
                throw new ArgumentException($"missing {name}");
            }

            if (!int.TryParse(args[index], out value))
            {
                throw new ArgumentException($"{name} must be a number, not '{args[index]}'");
            }

            return value;
        }

        /// <summary>
        /// Waits while answers keep coming: until none has come for the quiet time since the last one, or the longest
        /// wait has passed.
        /// </summary>
        public static void WaitQuiet(Func<DateTime> lastAnswer, int quietMilliseconds, int longestMilliseconds)
        {
            var start = DateTime.Now;
            while ((DateTime.Now - lastAnswer()).TotalMilliseconds < quietMilliseconds && (DateTime.Now - start).TotalMilliseconds < longestMilliseconds)
            {
                Thread.Sleep(50);
            }
        }

        private class Command
        {
            public string Name { get; set; }

            public string Arguments { get; set; }

            public string Description { get; set; }

            public Action<string[]> Action { get; set; }
        }
    }
}
