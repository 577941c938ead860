using Jalterex.Functional;
using UI.Core.Communication.Responses.AdvancedResponses;
using UI.Core.Helpers.Enums;

namespace UI.Core.Helpers.Extensions
{
    public static class CommunicationExtensions
    {
        /// <summary>
        /// The request payload that selects the group.
        /// </summary>
        public static byte[] Value(this ExtendedStatusDataGroup group) => new[] { (byte)group };

        /// <summary>
        /// How many packets follow the response, as its first payload byte gives.
        /// </summary>
        public static Result<int> ToAdditionalResponsesCount(this AdvancedResponse response, AdvancedCommand.ResponseId expectedResponse)
        {
            return response.Response == expectedResponse && response.Payload.Length > 0
                ? Result.Ok((int)response.Payload[0])
                : Result.Fail<int>($"Expected {expectedResponse} with a packet count, got {response.Response}.");
        }
    }
}
