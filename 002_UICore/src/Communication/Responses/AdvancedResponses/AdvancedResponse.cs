using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Jalterex.Functional;
using UI.Core.Conventions;

namespace UI.Core.Communication.Responses.AdvancedResponses
{
    /// <summary>
    /// Binary reply: 0xAA, response id, command id, payload length (2 bytes, little-endian),
    /// payload and the CRC-16/ARC of the bytes after 0xAA.
    /// </summary>
    public sealed class AdvancedResponse
    {
        public const int HeaderLength = 5;

        private AdvancedResponse(AdvancedCommand.ResponseId response, AdvancedCommand.CommandId command, byte[] payload)
        {
            Response = response;
            Command = command;
            Payload = payload;
        }

        public AdvancedCommand.ResponseId Response { get; }

        public AdvancedCommand.CommandId Command { get; }

        public byte[] Payload { get; }

        /// <summary>
        /// Fails on a CRC mismatch, a reply to another command, and a Nack, whose payload is the
        /// device's reason.
        /// </summary>
        public static Result<AdvancedResponse> Parse(byte[] frame, AdvancedCommand.CommandId command)
        {
            var crc = AdvancedCommand.Crc16(frame, 1, frame.Length - 3);
            if (frame[0] != AdvancedCommand.FrameStart || crc != frame[frame.Length - 2] + (frame[frame.Length - 1] << 8))
            {
                return Result.Fail<AdvancedResponse>("Crc failed.");
            }

            var response = new AdvancedResponse((AdvancedCommand.ResponseId)frame[1], (AdvancedCommand.CommandId)frame[2], frame.Skip(HeaderLength).Take(frame.Length - HeaderLength - 2).ToArray());
            if (response.Command != command)
            {
                return Result.Fail<AdvancedResponse>($"Reply to {response.Command} while waiting for {command}.");
            }

            return response.Response == AdvancedCommand.ResponseId.Nack
                ? Result.Fail<AdvancedResponse>("Device refused the command: " + Encoding.ASCII.GetString(response.Payload))
                : Result.Ok(response);
        }
    }

    public static class StatusDataResponse
    {
        /// <summary>
        /// Values packed as id (2 bytes little-endian, or 1 byte without twoByteIds), text length
        /// (1 byte) and ASCII text.
        /// </summary>
        public static List<ResponseValue> GetValues(AdvancedResponse response, bool twoByteIds)
        {
            var values = new List<ResponseValue>();
            var payload = response.Payload;
            var idLength = twoByteIds ? 2 : 1;
            for (var i = 0; i + idLength < payload.Length;)
            {
                var id = twoByteIds ? BitConverter.ToUInt16(payload, i) : payload[i];
                var length = payload[i + idLength];
                values.Add(new ResponseValue(id, Encoding.ASCII.GetString(payload, i + idLength + 1, length)));
                i += idLength + 1 + length;
            }

            return values;
        }
    }
}
