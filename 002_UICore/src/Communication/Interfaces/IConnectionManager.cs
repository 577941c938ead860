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
    /// Commands to a device over its serial link; each returns a failure rather than throwing.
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
