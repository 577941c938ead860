/*
 * Builds the text command for a SIM PIN operation and reads the device's reply into a
 * SimOperationInfo. The command sends the operation's enum number as its code. The parser maps the
 * reply's four numbers, in order, onto status, attempts left, PIN-enabled flag and active SIM.
 */
using System.Globalization;
using System.Linq;
using Jalterex.Functional;
using UI.Core.Communication.Serial;

namespace UI.Core.Communication.Commands.SimOperation
{
    /// <summary>
    /// These numbers are what goes on the wire, since the command casts the code to int, so
    /// renumbering changes the text sent.
    /// </summary>
    public enum SimPinOperationCode
    {
        EnterPin = 0,
        ChangePin = 1,
        EnablePin = 2,
        DisablePin = 3,
        ToggleActiveSim = 4
    }

    /// <summary>
    /// Status is cast straight from the reply's first number.
    /// </summary>
    public enum SimOperationStatus
    {
        Done = 0,
        WrongPin = 1,
        Blocked = 2,
        InvalidRequest = 3
    }

    /// <summary>
    /// "SIMPIN:code:current PIN:new PIN". PINs are sent as given.
    /// </summary>
    public sealed class SimPinOperationCommand : TextCommand
    {
        private readonly SimPinOperationCode _operationCode;
        private readonly string _currentPin;
        private readonly string _newPin;

        public SimPinOperationCommand(SimPinOperationCode operationCode, string currentPin, string newPin)
        {
            _operationCode = operationCode;
            _currentPin = currentPin;
            _newPin = newPin;
        }

        /// <summary>
        /// Example: ChangePin with "1234" and "4321" gives "SIMPIN:1:1234:4321".
        /// </summary>
        protected override string Text => $"SIMPIN:{(int)_operationCode}:{_currentPin}:{_newPin}";
    }

    /// <summary>
    /// The SIM state that a PIN operation leaves.
    /// </summary>
    public sealed class SimOperationInfo
    {
        public SimOperationStatus Status { get; set; }

        public int AttemptsLeft { get; set; }

        public bool PinEnabled { get; set; }

        public int ActiveSim { get; set; }
    }

    public static class SimPinResponseParser
    {
        /// <summary>
        /// Reads "SIMPIN:status:attempts left:PIN enabled (1/0):active SIM"; anything else gives none.
        /// </summary>
        public static Maybe<SimOperationInfo> GetSimOperationInfo(Response response)
        {
            var fields = response.Text.Split(':');
            // Needs exactly five fields with the header first, and all four numbers parsing under
            // the invariant culture, so the int.Parse below cannot throw.
            if (fields.Length != 5 || fields[0] != "SIMPIN" || !fields.Skip(1).All(f => int.TryParse(f, NumberStyles.Integer, CultureInfo.InvariantCulture, out _)))
            {
                return Maybe<SimOperationInfo>.None;
            }

            var numbers = fields.Skip(1).Select(f => int.Parse(f, CultureInfo.InvariantCulture)).ToArray();
            // Example: "SIMPIN:1:2:1:0" gives WrongPin, 2 attempts left, PIN enabled and active
            // SIM 0. A third number other than exactly 1 reads as disabled.
            return new SimOperationInfo
            {
                Status = (SimOperationStatus)numbers[0],
                AttemptsLeft = numbers[1],
                PinEnabled = numbers[2] == 1,
                ActiveSim = numbers[3]
            };
        }
    }
}
