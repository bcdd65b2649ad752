/*
 * Defines the protocol's messages as plain property classes in namespace S. Each one derives from
 * protobuf-net's Extensible, so any wire fields a class does not know are kept and written back.
 * Request bundles header values with one reference property per sub-request, where null means
 * absent. Response carries the reply code and identifiers, and the other classes are payloads and
 * replies. The classes carry no attributes; CommonMessagesSerializer maps them to protobuf, and
 * the tests' raw bytes show, for example, Request.UserId as field 1 and Response.PlayerId as field
 * 3.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace S {
    public class AddPolicyLog : Extensible {
    }

    public class BenchmarkRequest : Extensible {
        /// <summary>
        /// Each array is its own repeated entry, so empty arrays keep their place. The list is
        /// get-only, so reading adds to the instance created here.
        /// </summary>
        public List<byte[]> SerializedRequest { get; } = new List<byte[]>();
    }

    public class DataCollection : Extensible {
        /// <summary>
        /// The tests expect an empty array to come back empty and an unset array to stay null.
        /// </summary>
        public byte[] Request { get; set; }
        public byte[] Response { get; set; }
        public byte[] Data { get; set; }
        public byte[] State { get; set; }
    }

    public class DeleteAccount : Extensible {
    }

    public class GetLeaderboardRequest : Extensible {
    }

    public class GetProfileByFacebookIdRequest : Extensible {
        public string FacebookId { get; set; }
        public int PlayerId { get; set; }
    }

    public class GetProfileByFacebookIdResponse : Extensible {
        public string FacebookId { get; set; }
        public byte[] Profile { get; set; }
    }

    public class GetRandomUserIds : Extensible {
        /// <summary>
        /// These lists are get-only, so the serializer fills them by adding, and callers cannot
        /// replace them with null.
        /// </summary>
        public List<string> IgnoreFacebookIds { get; } = new List<string>();
        public List<int> IgnorePlayerIds { get; } = new List<int>();
    }

    public class GetRandomUserIdsResponse : Extensible {
        public List<int> UserIds { get; } = new List<int>();
    }

    public class InitRequest : Extensible {
        /// <summary>
        /// When deserializing into an existing InitRequest, incoming State bytes are appended to
        /// the bytes already there.
        /// </summary>
        public byte[] State { get; set; }
    }

    public class LeaderboardResponse : Extensible {
        /// <summary>
        /// Entries come back in the order they were added, not sorted.
        /// </summary>
        public List<LeaderboardUserState> TopStates { get; } = new List<LeaderboardUserState>();
        public LeaderboardUserInfo PlayerState { get; set; }
        public bool ShowTimer { get; set; }
        public bool IsTowerFinished { get; set; }
        public long TimeLeft { get; set; }
    }

    public class LeaderboardUserInfo : Extensible {
        public int UserId { get; set; }
        public int LeaderboardIndex { get; set; }
        public long LeaderboardPoints { get; set; }
    }

    public class LeaderboardUserState : Extensible {
        public string Name { get; set; }
        public string Country { get; set; }
        public int UserId { get; set; }
        public long LeaderboardPoints { get; set; }
    }

    /// <summary>
    /// Values are plain casts from int. The tests expect 6 to be accepted and 7 to throw
    /// ProtoException on both write and read.
    /// </summary>
    public enum NetworkType {
    }

    public class ProcessCommandsBatchRequest : Extensible {
        public int hashCode { get; set; }
        public int CommandCount { get; set; }
    }

    public class RegisterPayment : Extensible {
        public string userName { get; set; }
        public float paymentAmountOut { get; set; }
        public float paymentAmountLocal { get; set; }
        public string paymentCurrency { get; set; }
    }

    public class ReplaceStateRequest : Extensible {
        public byte[] State { get; set; }
    }

    /// <summary>
    /// Several sub-requests can be set in one Request; any left null also reads back as null.
    /// </summary>
    public class Request : Extensible {
        public int UserId { get; set; }
        /// <summary>
        /// Written as field 2 (tag 0x10).
        /// </summary>
        public NetworkType NetworkId { get; set; }
        public int SessionId { get; set; }
        public InitRequest InitRequest { get; set; }
        public ProcessCommandsBatchRequest ProcessCommandsBatchRequest { get; set; }
        public ResetRequest ResetRequest { get; set; }
        /// <summary>
        /// An empty string here produces no bytes.
        /// </summary>
        public string DeviceUniqueId { get; set; }
        public SetFacebookIdRequest SetFacebookIdRequest { get; set; }
        public GetProfileByFacebookIdRequest GetProfileByFacebookIdRequest { get; set; }
        public GetRandomUserIds GetRandomUserIds { get; set; }
        public int Version { get; set; }
        public SyncTime SyncTime { get; set; }
        public ReplaceStateRequest ReplaceStateRequest { get; set; }
        public RegisterPayment RegisterPayment { get; set; }
        public int SerialNumber { get; set; }
        public SendFeedback SendFeedback { get; set; }
        public AddPolicyLog AddPolicyLog { get; set; }
        public DeleteAccount DeleteAccount { get; set; }
        public GetLeaderboardRequest GetLeaderboard { get; set; }
        public SetPlayGamesIdRequest SetPlayGamesIdRequest { get; set; }
        public SetGameCenterIdRequest SetGameCenterIdRequest { get; set; }
    }

    public class ResetRequest : Extensible {
    }

    public class Response : Extensible {
        /// <summary>
        /// On read, the initializer supplies 1 when the field is absent, and a code of 1 is not
        /// written. The value 0 and 15 throw ProtoException, while 14 is accepted.
        /// </summary>
        public ResponseCode ResponseCode { get; set; } = (ResponseCode)1;
        public string ServerStackTrace { get; set; }
        public int PlayerId { get; set; }
        public long Timestamp { get; set; }
        public int RequestSerialNumber { get; set; }
    }

    public enum ResponseCode {
    }

    public class SendFeedback : Extensible {
        public string email { get; set; }
        public string caption { get; set; }
        public string description { get; set; }
    }

    public class SetFacebookIdRequest : Extensible {
        public string FacebookId { get; set; }
        public bool Forced { get; set; }
    }

    public class SetFacebookIdResponse : Extensible {
        public bool Success { get; set; }
        public int NewPlayerId { get; set; }
    }

    public class SetGameCenterIdRequest : Extensible {
        public string GameCenterId { get; set; }
        public bool Forced { get; set; }
    }

    public class SetGameCenterIdResponse : Extensible {
        public bool Success { get; set; }
        public int NewPlayerId { get; set; }
    }

    public class SetPlayGamesIdRequest : Extensible {
        public string PlayGamesId { get; set; }
        public bool Forced { get; set; }
    }

    public class SetPlayGamesIdResponse : Extensible {
        public bool Success { get; set; }
        public int NewPlayerId { get; set; }
    }

    /// <summary>
    /// Has no properties, yet a set instance reads back as non-null, so its presence alone is
    /// carried.
    /// </summary>
    public class SyncTime : Extensible {
    }
}
