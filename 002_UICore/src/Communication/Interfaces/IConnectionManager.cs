using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Jalterex.Functional;
using UI.Core.Communication.Commands.SimOperation;
using UI.Core.Communication.Responses.AdvancedResponses;
using UI.Core.Conventions;
using UI.Core.Helpers.Enums;

namespace UI.Core.Communication.Interfaces
{
    /// <summary>
    /// Commands to a device over its serial link; a link or device error comes back as a failed
    /// result. Cancelling the token throws, and so does ReadExtendedStatusData for an undefined
    /// command id (InvalidOperationException).
    /// </summary>
    public interface IConnectionManager
    {
        Task<Result<List<ResponseValue>>> SendReadCommand(CancellationToken cancellationToken);

        Task<Result> WriteAsync(CancellationToken cancellationToken, Dictionary<int, object> propertyEntries);

        Task<Result<SimOperationInfo>> ChangeSimStateAsync(SimPinOperationCode operationCode, string currentPin, string newPin, CancellationToken cancellationToken);

        Task<Result<List<ResponseValue>>> ReadExtendedStatusData(CancellationToken cancellationToken, ExtendedStatusDataGroup extendedStatusDataGroup, AdvancedCommand.CommandId commandId);

        Task<Result<byte[]>> GetDallasOrLlsIdsAsync(SensorType sensorType, CancellationToken cancellationToken);

        Task<Result> WriteToFlash(CancellationToken cancellationToken, AdvancedCommand.CommandId commandId, byte[] payloadBytes);

        Task<Result<AdvancedResponse>> WriteCommandAsync(CancellationToken cancellationToken, AdvancedCommand.CommandId commandId, byte[] payloadBytes);
    }
}
