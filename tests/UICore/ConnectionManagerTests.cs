/*
 * Drives ConnectionManager against TrackerDevice, a device simulation passed to its constructor,
 * and checks each kind of exchange from end to end. The exchanges are reading all parameters,
 * writing followed by a save, SIM PIN operations, extended status reads spread over several
 * packets, sensor id reads, flash access through advanced commands, and retries against a silent
 * device. Each failure is set up on the device first, through Silent, StorageReadOnly or
 * CorruptedPacket. Failures are checked by their exact Error text, which fixes the messages the
 * manager produces.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using DeviceStandIn;
using UI.Core.Communication.Commands.SimOperation;
using UI.Core.Communication.ConnectionManagers;
using UI.Core.Communication.Responses.AdvancedResponses;
using UI.Core.Helpers.Enums;
using Xunit;

namespace Configurator.Tests.UICore
{
    public class ConnectionManagerTests
    {
        /// <summary>
        /// xUnit creates a new instance for every test, so each test starts with an untouched
        /// device and connection.
        /// </summary>
        private readonly TrackerDevice _device = new TrackerDevice();
        private readonly ConnectionManager _connection;

        public ConnectionManagerTests()
        {
            _connection = new ConnectionManager(_device) { Timeout = 200 };
        }

        [Fact]
        public async Task ReadsTheDevicesParameters()
        {
            // A value holding spaces, a semicolon and a colon must come back unchanged.
            _device.Parameters[103] = "Bus; line 7: north";

            var result = await _connection.SendReadCommand(CancellationToken.None);

            Assert.True(result.IsSuccess);
            // Both sides are sorted by id, so the reply's order does not matter, but every
            // parameter must be present and nothing extra.
            Assert.Equal(_device.Parameters.OrderBy(p => p.Key), result.Value.Select(v => new KeyValuePair<int, string>(v.Id, v.Value)).OrderBy(p => p.Key));
        }

        [Fact]
        public async Task WritesInBatchesAndSavesSoThatTheValuesSurviveARestart()
        {
            // The values are strings boxed as object, the type WriteAsync takes them in.
            var entries = _device.Parameters.Keys.Take(12).ToDictionary(id => id, id => (object)("v" + id));

            var result = await _connection.WriteAsync(CancellationToken.None, entries);
            // The values read after Restart can only match if the write ended with a save; the
            // next test shows that a value written but not saved stays out of StoredParameters.
            _device.Restart();
            var read = await _connection.SendReadCommand(CancellationToken.None);

            Assert.True(result.IsSuccess);
            Assert.All(entries, entry => Assert.Equal(entry.Value, read.Value.Single(v => v.Id == entry.Key).Value));
        }

        [Fact]
        public async Task AWriteThatTheDeviceCountsShortStopsBeforeTheSave()
        {
            // The device counts one parameter set instead of two, so WriteAsync fails before the
            // save. The result: 2001 is changed in Parameters, while StoredParameters still holds
            // internet.
            var result = await _connection.WriteAsync(CancellationToken.None, new Dictionary<int, object> { [2001] = "web", [9999] = "unknown" });

            Assert.Equal("SETPARAM_RESULT does not match", result.Error);
            Assert.Equal("web", _device.Parameters[2001]);
            Assert.Equal("internet", _device.StoredParameters[2001]);
        }

        [Fact]
        public async Task ASaveAnsweredWithOtherThanOneFails()
        {
            _device.StorageReadOnly = true;

            var result = await _connection.WriteAsync(CancellationToken.None, new Dictionary<int, object> { [2001] = "web" });

            Assert.Equal("Save command failed", result.Error);
        }

        [Fact]
        public async Task ChangesTheSimPinAndCountsWrongAttempts()
        {
            // The steps depend on each other. The wrong PIN leaves 2 attempts. The change from the
            // right old PIN 0000 brings them back to 3, and only then does the new PIN 4321
            // succeed. Empty strings fill the PIN arguments that an operation does not use.
            var wrong = await _connection.ChangeSimStateAsync(SimPinOperationCode.EnterPin, "9999", "", CancellationToken.None);
            var changed = await _connection.ChangeSimStateAsync(SimPinOperationCode.ChangePin, "0000", "4321", CancellationToken.None);
            var entered = await _connection.ChangeSimStateAsync(SimPinOperationCode.EnterPin, "4321", "", CancellationToken.None);
            var toggled = await _connection.ChangeSimStateAsync(SimPinOperationCode.ToggleActiveSim, "", "", CancellationToken.None);

            Assert.Equal(SimOperationStatus.WrongPin, wrong.Value.Status);
            Assert.Equal(2, wrong.Value.AttemptsLeft);
            Assert.Equal(SimOperationStatus.Done, changed.Value.Status);
            Assert.Equal(3, changed.Value.AttemptsLeft);
            Assert.Equal(SimOperationStatus.Done, entered.Value.Status);
            Assert.Equal(1, toggled.Value.ActiveSim);
        }

        [Fact]
        public async Task ReadsExtendedStatusDataFromEveryPacket()
        {
            var result = await _connection.ReadExtendedStatusData(CancellationToken.None, ExtendedStatusDataGroup.Gnss, AdvancedCommand.CommandId.ReadExtendedStatusData);

            // The GNSS group is expected to return exactly the values of StatusValues[2], in the
            // device's order, gathered across all packets.
            Assert.Equal(_device.StatusValues[2].Select(v => v.Key + "=" + v.Value), result.Value.Select(v => v.Id + "=" + v.Value));
        }

        [Fact]
        public async Task AFailedStatusPacketFailsTheWholeRead()
        {
            // One corrupted packet must fail the whole read with the CRC error, rather than give a
            // partial result.
            _device.CorruptedPacket = 1;

            var result = await _connection.ReadExtendedStatusData(CancellationToken.None, ExtendedStatusDataGroup.Gnss, AdvancedCommand.CommandId.ReadExtendedStatusData);

            Assert.Equal("Crc failed.", result.Error);
        }

        [Fact]
        public async Task ReadsDallasAndLlsSensorIds()
        {
            var dallas = await _connection.GetDallasOrLlsIdsAsync(SensorType.Dallas, CancellationToken.None);
            var lls = await _connection.GetDallasOrLlsIdsAsync(SensorType.Lls, CancellationToken.None);

            // Each sensor id is a byte sequence on the device, and the reply is expected to hold
            // all ids one after another.
            Assert.Equal(_device.DallasIds.SelectMany(id => id), dallas.Value);
            Assert.Equal(_device.LlsIds.SelectMany(id => id), lls.Value);
        }

        [Fact]
        public async Task WritesToFlashAndReadsItBackWithAnAdvancedCommand()
        {
            // The first four bytes hold offset 16, in the layout BitConverter.GetBytes gives
            // below. The read request repeats that offset, and its payload must be exactly the two
            // bytes written.
            var written = await _connection.WriteToFlash(CancellationToken.None, AdvancedCommand.CommandId.WriteFlash, new byte[] { 16, 0, 0, 0, 0xCA, 0xFE });
            var read = await _connection.WriteCommandAsync(CancellationToken.None, AdvancedCommand.CommandId.ReadFlash, new byte[] { 16, 0, 0, 0, 2, 0 });
            // Writing two bytes at Flash.Length - 1 would run past the end of the flash, so the
            // device refuses it.
            var refused = await _connection.WriteToFlash(CancellationToken.None, AdvancedCommand.CommandId.WriteFlash, BitConverter.GetBytes(_device.Flash.Length - 1).Concat(new byte[] { 1, 2 }).ToArray());
            // 0x99 is cast to the enum without naming a member. The device answers it with Invalid
            // command.
            var unknown = await _connection.WriteCommandAsync(CancellationToken.None, (AdvancedCommand.CommandId)0x99, new byte[0]);

            Assert.True(written.IsSuccess);
            Assert.Equal(new byte[] { 0xCA, 0xFE }, read.Value.Payload);
            Assert.StartsWith("Device refused the command", refused.Error);
            Assert.Equal("Invalid command", unknown.Error);
        }

        [Fact]
        public async Task AReadThatGetsNoReplyRetriesAndThenFails()
        {
            // The device never answers. With a Timeout of 50, the retries run out quickly and the
            // read fails with a fixed message.
            _device.Silent = true;
            _connection.Timeout = 50;

            var result = await _connection.SendReadCommand(CancellationToken.None);

            Assert.True(result.IsFailure);
            Assert.Equal("Failed to read the configuration", result.Error);
        }
    }
}
