/*
 * Builds binary command frames for the device, and the factory checks the command id and payload
 * size first. Crc16 is the checksum for these frames and also for the replies that
 * AdvancedResponse.Parse checks. A frame is length-prefixed and ends with its CRC low byte first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalterex.Functional;
using UI.Core.Communication.Interfaces;

namespace UI.Core.Communication.Responses.AdvancedResponses
{
    /// <summary>
    /// Binary command: 0xAA, command id, payload length (2 bytes, little-endian), payload and the
    /// CRC-16/ARC of the bytes after 0xAA.
    /// </summary>
    public sealed class AdvancedCommand : ICommand
    {
        public const byte FrameStart = 0xAA;

        public enum CommandId : byte
        {
            RequestDallasTemperatureIds = 0x10,
            RequestLlsFuelIds = 0x11,
            ReadExtendedStatusData = 0x20,
            WriteFlash = 0x30,
            ReadFlash = 0x31
        }

        public enum ResponseId : byte
        {
            Ack = 0x01,
            Nack = 0x02,
            Data = 0x03
        }

        public AdvancedCommand(CommandId id, byte[] payload)
        {
            Id = id;
            Payload = payload;
        }

        public CommandId Id { get; }

        public byte[] Payload { get; }

        public byte[] GetBytes()
        {
            // The length goes low byte first, so a 300-byte payload gives 0x2C, 0x01.
            var frame = new List<byte> { FrameStart, (byte)Id, (byte)Payload.Length, (byte)(Payload.Length >> 8) };
            frame.AddRange(Payload);
            // Offset 1 leaves out the 0xAA start byte, so only the id, length and payload are
            // checksummed.
            var crc = Crc16(frame, 1, frame.Count - 1);
            frame.Add((byte)crc);
            frame.Add((byte)(crc >> 8));
            return frame.ToArray();
        }

        /// <summary>
        /// Reflected CRC-16 with polynomial 0xA001 and start value 0. An empty range returns 0.
        /// </summary>
        internal static int Crc16(IList<byte> bytes, int offset, int count)
        {
            var crc = 0;
            foreach (var b in bytes.Skip(offset).Take(count))
            {
                crc ^= b;
                for (var bit = 0; bit < 8; bit++)
                {
                    crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xA001 : crc >> 1;
                }
            }

            return crc;
        }
    }

    /// <summary>
    /// Makes the commands that the device knows.
    /// </summary>
    public sealed class AdvancedCommandFactory
    {
        /// <summary>
        /// None for an unknown command id or a payload too long for one frame.
        /// </summary>
        public Maybe<AdvancedCommand> CreateCommand(AdvancedCommand.CommandId commandId, byte[] payload = null)
        {
            // A null payload becomes empty, so the frame carries length bytes 0, 0.
            payload = payload ?? new byte[0];
            // The 65535 limit keeps the length within its two bytes. IsDefined rejects ids cast
            // from undefined bytes.
            return Enum.IsDefined(typeof(AdvancedCommand.CommandId), commandId) && payload.Length <= ushort.MaxValue
                ? new AdvancedCommand(commandId, payload)
                : Maybe<AdvancedCommand>.None;
        }
    }
}
