/*
 * Tests drive CommonMessagesSerializer through three helpers: Write serializes to a byte array,
 * Read deserializes into a new T or into a given object, and RoundTrip chains the two. Most tests
 * compare a message with its round-tripped copy. Others pin raw protobuf bytes to check field
 * numbers, omitted defaults, packed lists and kept unknown fields. The rest cover merging,
 * DeepClone, and the exceptions expected for derived types, unregistered types and enum values out
 * of range.
 */
using System;
using System.IO;
using ProtoBuf;
using Xunit;

public class CommonMessagesSerializerTests {
    private readonly CommonMessagesSerializer serializer = new CommonMessagesSerializer();

    /// <summary>
    /// A subclass of a registered message with nothing added. Writing it inside a Request is
    /// expected to throw InvalidOperationException.
    /// </summary>
    private class DerivedInitRequest : S.InitRequest {
    }

    /// <summary>
    /// A type the serializer does not know, so writing it directly is expected to throw
    /// InvalidOperationException.
    /// </summary>
    private class UnknownMessage {
    }

    private byte[] Write(object value) {
        var stream = new MemoryStream();
        serializer.Serialize(stream, value);
        return stream.ToArray();
    }

    /// <summary>
    /// Deserialize returns object, so the result is cast. With existing left null a new T is built;
    /// a non-null existing is filled in place and returned.
    /// </summary>
    private T Read<T>(byte[] data, T existing = default(T)) {
        return (T)serializer.Deserialize(new MemoryStream(data), existing, typeof(T));
    }

    private T RoundTrip<T>(T value) {
        return Read<T>(Write(value));
    }

    [Fact]
    public void RequestComesBackWithHeaderAndSubRequests() {
        var request = new S.Request {
            UserId = 5, NetworkId = (S.NetworkType)3, SessionId = 77, DeviceUniqueId = "device-1", Version = 12, SerialNumber = 9,
            InitRequest = new S.InitRequest { State = new byte[] { 1, 2, 3 } },
            ProcessCommandsBatchRequest = new S.ProcessCommandsBatchRequest { hashCode = -4, CommandCount = 6 },
            SetFacebookIdRequest = new S.SetFacebookIdRequest { FacebookId = "fb-1", Forced = true },
            GetRandomUserIds = new S.GetRandomUserIds(),
            RegisterPayment = new S.RegisterPayment { userName = "ann", paymentAmountOut = 1.5f, paymentAmountLocal = 7.25f, paymentCurrency = "EUR" },
            SendFeedback = new S.SendFeedback { email = "a@b.c", caption = "hi", description = "text" },
            SyncTime = new S.SyncTime(),
        };
        request.GetRandomUserIds.IgnoreFacebookIds.AddRange(new[] { "x", "y" });
        request.GetRandomUserIds.IgnorePlayerIds.AddRange(new[] { 3, 4 });

        // Only the sub-requests set above come back; ResetRequest was never set and must read back
        // as null.
        S.Request read = RoundTrip(request);

        // Comparing object arrays checks each boxed element, so NetworkId must come back as
        // S.NetworkType 3 rather than a plain int 3.
        Assert.Equal(new object[] { 5, (S.NetworkType)3, 77, "device-1", 12, 9 },
            new object[] { read.UserId, read.NetworkId, read.SessionId, read.DeviceUniqueId, read.Version, read.SerialNumber });
        Assert.Equal(new byte[] { 1, 2, 3 }, read.InitRequest.State);
        Assert.Equal(-4, read.ProcessCommandsBatchRequest.hashCode);
        Assert.Equal(6, read.ProcessCommandsBatchRequest.CommandCount);
        Assert.Equal("fb-1", read.SetFacebookIdRequest.FacebookId);
        Assert.True(read.SetFacebookIdRequest.Forced);
        Assert.Equal(new[] { "x", "y" }, read.GetRandomUserIds.IgnoreFacebookIds);
        Assert.Equal(new[] { 3, 4 }, read.GetRandomUserIds.IgnorePlayerIds);
        Assert.Equal(new object[] { "ann", 1.5f, 7.25f, "EUR" }, new object[] { read.RegisterPayment.userName,
            read.RegisterPayment.paymentAmountOut, read.RegisterPayment.paymentAmountLocal, read.RegisterPayment.paymentCurrency });
        Assert.Equal(new[] { "a@b.c", "hi", "text" }, new[] { read.SendFeedback.email, read.SendFeedback.caption, read.SendFeedback.description });
        Assert.NotNull(read.SyncTime);
        Assert.Null(read.ResetRequest);
    }

    [Fact]
    public void ResponseComesBackAndCodeOneStaysOffTheWire() {
        var response = new S.Response {
            ResponseCode = (S.ResponseCode)4, ServerStackTrace = "at X", PlayerId = 8, Timestamp = 1L << 40, RequestSerialNumber = 3,
        };
        S.Response read = RoundTrip(response);
        Assert.Equal(new object[] { (S.ResponseCode)4, "at X", 8, 1L << 40, 3 },
            new object[] { read.ResponseCode, read.ServerStackTrace, read.PlayerId, read.Timestamp, read.RequestSerialNumber });

        // The expected bytes are only PlayerId. The tag (3 << 3) | 0 = 24 = 0x18 marks field 3 as
        // a varint, followed by the value 2; ResponseCode 1 and the zero fields add nothing.
        byte[] data = Write(new S.Response { PlayerId = 2 });
        Assert.Equal(new byte[] { 0x18, 0x02 }, data);
        // Reading the bytes back still yields code 1, because the field is absent and the Response
        // initializer supplies it.
        Assert.Equal((S.ResponseCode)1, Read<S.Response>(data).ResponseCode);
    }

    [Fact]
    public void LeaderboardKeepsOrderAndPlayerState() {
        var leaderboard = new S.LeaderboardResponse {
            PlayerState = new S.LeaderboardUserInfo { UserId = 4, LeaderboardIndex = 17, LeaderboardPoints = 90 },
            ShowTimer = true, IsTowerFinished = true, TimeLeft = 3600,
        };
        foreach (string name in new[] { "c", "a", "b" }) {
            // name[0] widens the char to int, so "c" gets UserId 99 and LeaderboardPoints 100 + 99
            // = 199.
            leaderboard.TopStates.Add(new S.LeaderboardUserState { Name = name, Country = "DE", UserId = name[0], LeaderboardPoints = 100 + name[0] });
        }

        S.LeaderboardResponse read = RoundTrip(leaderboard);

        Assert.Equal(new[] { "c", "a", "b" }, read.TopStates.ConvertAll(state => state.Name));
        Assert.Equal(new[] { (int)'c', 'a', 'b' }, read.TopStates.ConvertAll(state => state.UserId));
        Assert.Equal(100 + 'a', read.TopStates[1].LeaderboardPoints);
        Assert.Equal("DE", read.TopStates[2].Country);
        Assert.Equal(new long[] { 4, 17, 90 },
            new long[] { read.PlayerState.UserId, read.PlayerState.LeaderboardIndex, read.PlayerState.LeaderboardPoints });
        Assert.True(read.ShowTimer);
        Assert.True(read.IsTowerFinished);
        Assert.Equal(3600, read.TimeLeft);
    }

    [Fact]
    public void AccountAndProfileRepliesComeBack() {
        S.SetFacebookIdResponse facebook = RoundTrip(new S.SetFacebookIdResponse { Success = true, NewPlayerId = 11 });
        Assert.True(facebook.Success);
        Assert.Equal(11, facebook.NewPlayerId);
        S.SetGameCenterIdResponse gameCenter = RoundTrip(new S.SetGameCenterIdResponse { Success = true, NewPlayerId = 12 });
        Assert.True(gameCenter.Success);
        Assert.Equal(12, gameCenter.NewPlayerId);
        S.SetPlayGamesIdResponse playGames = RoundTrip(new S.SetPlayGamesIdResponse { Success = true, NewPlayerId = 13 });
        Assert.True(playGames.Success);
        Assert.Equal(13, playGames.NewPlayerId);
        S.GetProfileByFacebookIdResponse profile = RoundTrip(new S.GetProfileByFacebookIdResponse { FacebookId = "fb-2", Profile = new byte[] { 9, 8 } });
        Assert.Equal("fb-2", profile.FacebookId);
        Assert.Equal(new byte[] { 9, 8 }, profile.Profile);
    }

    [Fact]
    public void RandomUserIdsReadInBothForms() {
        var response = new S.GetRandomUserIdsResponse();
        response.UserIds.AddRange(new[] { 1, -2, 300 });
        // Covers a negative value and 300, which needs two varint bytes (0xAC 0x02).
        Assert.Equal(new[] { 1, -2, 300 }, RoundTrip(response).UserIds);

        // This is the packed form: tag 0x0A is field 1 with wire type 2, followed by length 2 and
        // the varints 5 and 7.
        Assert.Equal(new[] { 5, 7 }, Read<S.GetRandomUserIdsResponse>(new byte[] { 0x0A, 0x02, 0x05, 0x07 }).UserIds);
    }

    [Fact]
    public void RecordedDataKeepsEmptyAndSeparateArrays() {
        // Request is an empty array and Data is left unset. Empty must come back empty, not null,
        // and null must stay null.
        S.DataCollection data = RoundTrip(new S.DataCollection { Request = new byte[0], Response = new byte[] { 1 }, State = new byte[] { 2, 3 } });
        Assert.Equal(new byte[0], data.Request);
        Assert.Equal(new byte[] { 1 }, data.Response);
        Assert.Null(data.Data);
        Assert.Equal(new byte[] { 2, 3 }, data.State);

        var benchmark = new S.BenchmarkRequest();
        // The empty middle element must survive as its own entry, so exactly three arrays come
        // back.
        benchmark.SerializedRequest.AddRange(new[] { new byte[] { 1, 2 }, new byte[0], new byte[] { 3 } });
        Assert.Equal(benchmark.SerializedRequest, RoundTrip(benchmark).SerializedRequest);
    }

    [Fact]
    public void EnumsSerializeOnTheirOwn() {
        // A bare enum value outside any message round-trips. The values 6 and 14 sit just below 7
        // and 15, which the last test expects to be rejected.
        Assert.Equal((S.NetworkType)6, RoundTrip((S.NetworkType)6));
        Assert.Equal((S.ResponseCode)14, RoundTrip((S.ResponseCode)14));
    }

    [Fact]
    public void UnknownFieldsAreWrittenBackUnchanged() {
        // UserId 5, then field 99 (varint 42) and field 100 (bytes "ab"), neither known to Request.
        byte[] data = { 0x08, 0x05, 0x98, 0x06, 0x2A, 0xA2, 0x06, 0x02, 0x61, 0x62 };
        S.Request read = Read<S.Request>(data);
        Assert.Equal(5, read.UserId);
        // Writing back gives the same ten bytes: UserId, then fields 99 and 100 as kept by
        // Extensible, in their original order.
        Assert.Equal(data, Write(read));
    }

    [Fact]
    public void DeserializeMergesAndDeepCloneCopies() {
        var existing = new S.Request { UserId = 5, InitRequest = new S.InitRequest { State = new byte[] { 1, 2 } } };
        S.InitRequest initRequest = existing.InitRequest;
        byte[] data = Write(new S.Request { SessionId = 9, InitRequest = new S.InitRequest { State = new byte[] { 3 } } });

        // The data is merged into existing, not into a new object. UserId keeps 5, SessionId
        // becomes 9, and the same InitRequest instance gets its State extended: {1, 2} + {3} = {1,
        // 2, 3}.
        S.Request merged = Read(data, existing);

        Assert.Same(existing, merged);
        Assert.Equal(5, merged.UserId);
        Assert.Equal(9, merged.SessionId);
        Assert.Same(initRequest, merged.InitRequest);
        Assert.Equal(new byte[] { 1, 2, 3 }, merged.InitRequest.State);

        // DeepClone yields a new Request and a new InitRequest, whose bytes match those of the
        // merged original.
        var clone = (S.Request)serializer.DeepClone(merged);
        Assert.NotSame(merged, clone);
        Assert.NotSame(merged.InitRequest, clone.InitRequest);
        Assert.Equal(Write(merged), Write(clone));
    }

    [Fact]
    public void DerivedAndUnknownTypesAreRefused() {
        Assert.Throws<InvalidOperationException>(() => Write(new S.Request { InitRequest = new DerivedInitRequest() }));
        Assert.Throws<InvalidOperationException>(() => Write(new UnknownMessage()));
    }

    [Fact]
    public void EnumsOutOfRangeThrowAndEmptyStringsStayOff() {
        // NetworkId 7 is rejected on write and, as tag 0x10 with value 7, on read.
        Assert.Throws<ProtoException>(() => Write(new S.Request { NetworkId = (S.NetworkType)7 }));
        Assert.Throws<ProtoException>(() => Read<S.Request>(new byte[] { 0x10, 0x07 }));
        // ResponseCode is field 1 (tag 0x08). The values 0 and 15 are rejected in both directions.
        Assert.Throws<ProtoException>(() => Write(new S.Response { ResponseCode = 0 }));
        Assert.Throws<ProtoException>(() => Write(new S.Response { ResponseCode = (S.ResponseCode)15 }));
        Assert.Throws<ProtoException>(() => Read<S.Response>(new byte[] { 0x08, 0x00 }));
        Assert.Throws<ProtoException>(() => Read<S.Response>(new byte[] { 0x08, 0x0F }));

        Assert.Empty(Write(new S.Request { DeviceUniqueId = "" }));
    }
}
