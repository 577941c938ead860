using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UI.Core.Communication.Interfaces;

namespace UI.Core.Communication.Commands
{
    /// <summary>
    /// A text command ended by byte 13.
    /// </summary>
    public abstract class TextCommand : ICommand
    {
        protected abstract string Text { get; }

        public byte[] GetBytes() => Encoding.ASCII.GetBytes(Text + "\r");
    }

    /// <summary>
    /// Asks for every parameter; the reply is "CFG:" and id:value pairs separated by ';'.
    /// </summary>
    public sealed class ReadConfigurationCommand : TextCommand
    {
        public static ReadConfigurationCommand Default { get; } = new ReadConfigurationCommand();

        protected override string Text => "RDCFG";
    }

    public sealed class SetParameter
    {
        public SetParameter(int id, object value)
        {
            Id = id;
            Value = value;
        }

        public int Id { get; }

        public object Value { get; }
    }

    /// <summary>
    /// Sets up to MaxParameters parameters; values are sent URI-escaped. The reply
    /// "SETPARAM_RESULT:n" counts the parameters accepted.
    /// </summary>
    public sealed class SetParametersCommand : TextCommand
    {
        public const int MaxParameters = 10;

        private readonly IReadOnlyList<SetParameter> _parameters;

        private SetParametersCommand(IReadOnlyList<SetParameter> parameters)
        {
            _parameters = parameters;
        }

        public int ParameterCount => _parameters.Count;

        protected override string Text => "SETPARAM:" + string.Join(";", _parameters.Select(p =>
            p.Id.ToString(CultureInfo.InvariantCulture) + ":" + Uri.EscapeDataString(Convert.ToString(p.Value, CultureInfo.InvariantCulture) ?? string.Empty)));

        /// <summary>
        /// Splits the parameters into commands of at most MaxParameters each.
        /// </summary>
        public static IEnumerable<SetParametersCommand> Create(IEnumerable<SetParameter> parameters)
        {
            return parameters
                .Select((parameter, index) => new { parameter, index })
                .GroupBy(x => x.index / MaxParameters, x => x.parameter)
                .Select(batch => new SetParametersCommand(batch.ToList()));
        }
    }
}
