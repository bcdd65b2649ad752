/*
 * Converts 29 message and enum types to and from the protobuf wire format by hand, through
 * protobuf-net's TypeModel hooks. GetKeyImpl turns a runtime Type into an integer key from the
 * static knownTypes table. Serialize and Deserialize switch on that same key to reach a typed
 * Write or Read overload. Each message Write emits only non-default fields, nests child messages
 * as length-prefixed sub-items, and ends by replaying unknown fields kept from an earlier read.
 * Each message Read loops over field headers, creates its target on first need, sends unknown
 * field numbers to extension data, and returns an instance even for an empty body.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;

/// <summary>
/// Holds no instance state. All work is done in static methods, and every instance shares the table
/// built by the static constructor.
/// </summary>
public sealed class CommonMessagesSerializer : TypeModel {
    /// <summary>
    /// Inclusive range accepted for S.NetworkType when writing and when reading. For example, 6
    /// passes, while 7 or -1 goes to ThrowEnumException.
    /// </summary>
    private const int MinNetworkType = 0;
    private const int MaxNetworkType = 6;
    /// <summary>
    /// Inclusive range for S.ResponseCode. Unlike the network type range, it does not contain zero.
    /// </summary>
    private const int MinResponseCode = 1;
    private const int MaxResponseCode = 14;
    /// <summary>
    /// Write(S.Response) leaves this response code off the wire, so on reading the field is simply
    /// absent whenever the code had this value.
    /// </summary>
    private const int DefaultResponseCode = 1;

    /// <summary>
    /// Maps each supported Type to the key that Serialize and Deserialize switch on. The static
    /// constructor fills it once, and after that it is only read.
    /// </summary>
    private static readonly Dictionary<Type, int> knownTypes;

    /// <summary>
    /// Compares exact runtime types, so an instance of a derived class is refused rather than
    /// written as its base type. GetType is called on value, so value must not be null.
    /// </summary>
    private static void CheckType(object value, Type expected) {
        if (value.GetType() != expected) {
            ThrowUnexpectedSubtype(expected, value.GetType());
        }
    }

    /// <summary>
    /// Builds the target lazily, the first time a field is found. An instance supplied by the
    /// caller is filled in place, and a fresh one is made only when none was given. NoteObject
    /// registers the new object with the reader before any of its fields are read.
    /// </summary>
    private static T Create<T>(T value, ProtoReader reader) where T : class, new() {
        if (value == null) {
            value = new T();
            ProtoReader.NoteObject(value, reader);
        }
        return value;
    }

    /// <summary>
    /// Skips null and empty strings alike. For either one the reader gets no field, and the
    /// property keeps the default its object was created with. A non-empty string is written as a
    /// String-typed header followed by the length-prefixed text.
    /// </summary>
    private static void WriteStringField(int field, string text, ProtoWriter writer) {
        if (!string.IsNullOrEmpty(text)) {
            ProtoWriter.WriteFieldHeader(field, WireType.String, writer);
            ProtoWriter.WriteString(text, writer);
        }
    }

    /// <summary>
    /// Only null is skipped here. A zero-length array is still written as a header plus a length of
    /// 0, which differs from the rule for empty strings.
    /// </summary>
    private static void WriteBytesField(int field, byte[] data, ProtoWriter writer) {
        if (data != null) {
            ProtoWriter.WriteFieldHeader(field, WireType.String, writer);
            ProtoWriter.WriteBytes(data, writer);
        }
    }

    /// <summary>
    /// Zero counts as the default and is omitted. For example, field 6 with value 42 emits a varint
    /// header and then 42, while field 6 with value 0 emits nothing at all.
    /// </summary>
    private static void WriteInt32Field(int field, int number, ProtoWriter writer) {
        if (number != 0) {
            ProtoWriter.WriteFieldHeader(field, WireType.Variant, writer);
            ProtoWriter.WriteInt32(number, writer);
        }
    }

    /// <summary>
    /// Follows the same default-skipping rule as the 32-bit helper, for long values such as points,
    /// time left and timestamps.
    /// </summary>
    private static void WriteInt64Field(int field, long number, ProtoWriter writer) {
        if (number != 0L) {
            ProtoWriter.WriteFieldHeader(field, WireType.Variant, writer);
            ProtoWriter.WriteInt64(number, writer);
        }
    }

    /// <summary>
    /// Writes only true, so a false flag and an absent flag read back the same.
    /// </summary>
    private static void WriteBooleanField(int field, bool flag, ProtoWriter writer) {
        if (flag) {
            ProtoWriter.WriteFieldHeader(field, WireType.Variant, writer);
            ProtoWriter.WriteBoolean(flag, writer);
        }
    }

    /// <summary>
    /// Floats use the four-byte Fixed32 wire type. Exact 0f is omitted, and negative zero compares
    /// equal to 0f, so it is dropped too.
    /// </summary>
    private static void WriteSingleField(int field, float number, ProtoWriter writer) {
        if (number != 0f) {
            ProtoWriter.WriteFieldHeader(field, WireType.Fixed32, writer);
            ProtoWriter.WriteSingle(number, writer);
        }
    }

    /// <summary>
    /// Writes a nested message as a length-delimited field. The header announces WireType.String,
    /// StartSubItem opens the nested span, the write delegate emits the child's fields, and
    /// EndSubItem closes the span with its length. A null child is left out entirely. The delegate
    /// is the Write overload chosen from the item's type at each call site.
    /// </summary>
    private static void WriteSubItem<T>(int field, T item, Action<T, ProtoWriter> write, ProtoWriter writer) where T : class {
        if (item != null) {
            ProtoWriter.WriteFieldHeader(field, WireType.String, writer);
            SubItemToken token = ProtoWriter.StartSubItem(item, writer);
            write(item, writer);
            ProtoWriter.EndSubItem(token, writer);
        }
    }

    /// <summary>
    /// Counterpart of WriteSubItem. StartSubItem reads the length prefix and limits the reader to
    /// that span, read consumes fields until ReadFieldHeader returns 0 at the span's end, and
    /// EndSubItem returns to the outer message. Passing an existing child lets repeated occurrences
    /// of one field merge into a single object.
    /// </summary>
    private static T ReadSubItem<T>(T existing, Func<T, ProtoReader, T> read, ProtoReader reader) {
        SubItemToken token = ProtoReader.StartSubItem(reader);
        T result = read(existing, reader);
        ProtoReader.EndSubItem(token, reader);
        return result;
    }

    /// <summary>
    /// Accepts both encodings of a repeated int field: unpacked entries that each carry their own
    /// header, and a packed block of varints inside one length-delimited field. The caller must
    /// already have read the first header.
    /// </summary>
    private static void ReadInt32List(List<int> list, ProtoReader reader) {
        // A wire type other than String means a single varint is waiting now. Further values are
        // taken as long as the very next header carries the same field number.
        if (reader.WireType != WireType.String) {
            // Saved before the loop, because TryReadFieldHeader moves the reader on to the
            // following header.
            int fieldNumber = reader.FieldNumber;
            do {
                list.Add(reader.ReadInt32());
            } while (reader.TryReadFieldHeader(fieldNumber));
        } else {
            // Packed form. For example, bytes 03 01 02 05 after the header give a length of 3 and
            // the values 1, 2 and 5. Values are read until HasSubValue reports the span is used
            // up.
            SubItemToken token = ProtoReader.StartSubItem(reader);
            while (ProtoReader.HasSubValue(WireType.Variant, reader)) {
                list.Add(reader.ReadInt32());
            }
            ProtoReader.EndSubItem(token, reader);
        }
    }

    /// <summary>
    /// Writes only values inside MinNetworkType..MaxNetworkType. Anything else, such as a value
    /// cast from 9, goes to ThrowEnumException instead. The caller must write the field header
    /// first.
    /// </summary>
    private static void WriteNetworkTypeValue(S.NetworkType value, ProtoWriter writer) {
        int number = (int)value;
        if (number < MinNetworkType || number > MaxNetworkType) {
            ProtoWriter.ThrowEnumException(writer, value);
            return;
        }
        ProtoWriter.WriteInt32(number, writer);
    }

    /// <summary>
    /// Checks the range on the way in as well, so a received 7 is reported as an enum error instead
    /// of being cast to an undefined member.
    /// </summary>
    private static S.NetworkType ReadNetworkTypeValue(ProtoReader reader) {
        int number = reader.ReadInt32();
        if (number < MinNetworkType || number > MaxNetworkType) {
            reader.ThrowEnumException(typeof(S.NetworkType), number);
            return default(S.NetworkType);
        }
        return (S.NetworkType)number;
    }

    /// <summary>
    /// Applies the same guard to response codes, using the 1..14 range. A 0 or a 15 is refused.
    /// </summary>
    private static void WriteResponseCodeValue(S.ResponseCode value, ProtoWriter writer) {
        int number = (int)value;
        if (number < MinResponseCode || number > MaxResponseCode) {
            ProtoWriter.ThrowEnumException(writer, value);
            return;
        }
        ProtoWriter.WriteInt32(number, writer);
    }

    /// <summary>
    /// Reads one varint and checks it against 1..14 before casting it.
    /// </summary>
    private static S.ResponseCode ReadResponseCodeValue(ProtoReader reader) {
        int number = reader.ReadInt32();
        if (number < MinResponseCode || number > MaxResponseCode) {
            reader.ThrowEnumException(typeof(S.ResponseCode), number);
            return default(S.ResponseCode);
        }
        return (S.ResponseCode)number;
    }

    /// <summary>
    /// Has no fields of its own, so only kept unknown fields are emitted. An instance that has none
    /// encodes as zero bytes.
    /// </summary>
    private static void Write(S.AddPolicyLog value, ProtoWriter writer) {
        CheckType(value, typeof(S.AddPolicyLog));
        ProtoWriter.AppendExtensionData(value, writer);
    }

    /// <summary>
    /// Every field is unknown to this type, so each one goes to extension data. The final Create
    /// returns a new instance when the body had no fields.
    /// </summary>
    private static S.AddPolicyLog Read(S.AddPolicyLog value, ProtoReader reader) {
        while (reader.ReadFieldHeader() > 0) {
            value = Create(value, reader);
            reader.AppendExtensionData(value);
        }
        return Create(value, reader);
    }

    /// <summary>
    /// Each array in the list becomes its own field 1 entry. A null list writes nothing.
    /// </summary>
    private static void Write(S.BenchmarkRequest value, ProtoWriter writer) {
        CheckType(value, typeof(S.BenchmarkRequest));
        List<byte[]> list = value.SerializedRequest;
        if (list != null) {
            foreach (byte[] item in list) {
                ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
                ProtoWriter.WriteBytes(item, writer);
            }
        }
        ProtoWriter.AppendExtensionData(value, writer);
    }

    /// <summary>
    /// ReadFieldHeader returns 0 at the end of the input or of the enclosing sub-item, and that
    /// ends the loop.
    /// </summary>
    private static S.BenchmarkRequest Read(S.BenchmarkRequest value, ProtoReader reader) {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0) {
            value = Create(value, reader);
            if (field == 1) {
                List<byte[]> list = value.SerializedRequest ?? new List<byte[]>();
                // Saved so that the do-while loop takes consecutive field 1 entries in one pass. A
                // field 1 entry that comes after some other field enters this branch again.
                int fieldNumber = reader.FieldNumber;
                do {
                    // Passing null to AppendBytes gives each entry an array of its own, instead of
                    // joining it onto the previous one.
                    list.Add(ProtoReader.AppendBytes(null, reader));
                } while (reader.TryReadFieldHeader(fieldNumber));
            } else {
                // Any other field number is stored as extension data, so Write can emit it again
                // later.
                reader.AppendExtensionData(value);
            }
        }
        return Create(value, reader);
    }

    /// <summary>
    /// Writes four optional byte fields, numbered 1 to 4, each omitted only when null.
    /// </summary>
    private static void Write(S.DataCollection value, ProtoWriter writer) {
        CheckType(value, typeof(S.DataCollection));
        WriteBytesField(1, value.Request, writer);
        WriteBytesField(2, value.Response, writer);
        WriteBytesField(3, value.Data, writer);
        WriteBytesField(4, value.State, writer);
        ProtoWriter.AppendExtensionData(value, writer);
    }

    /// <summary>
    /// Reads into the given instance, or into a new one, field by field until the body ends.
    /// </summary>
    private static S.DataCollection Read(S.DataCollection value, ProtoReader reader) {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0) {
            value = Create(value, reader);
            byte[] data;
            switch (field) {
            case 1:
                // AppendBytes adds the incoming bytes to the array already present. If field 1
                // appears twice, with 3 bytes and then 2 bytes, Request ends up as one 5-byte
                // array.
                data = ProtoReader.AppendBytes(value.Request, reader);
                // The null check keeps the existing array whenever nothing is returned.
                if (data != null) {
                    value.Request = data;
                }
                break;
            case 2:
                data = ProtoReader.AppendBytes(value.Response, reader);
                if (data != null) {
                    value.Response = data;
                }
                break;
            case 3:
                data = ProtoReader.AppendBytes(value.Data, reader);
                if (data != null) {
                    value.Data = data;
                }
                break;
            case 4:
                // State follows the same appending rule as the other three byte fields.
                data = ProtoReader.AppendBytes(value.State, reader);
                if (data != null) {
                    value.State = data;
                }
                break;
            default:
                reader.AppendExtensionData(value);
                break;
            }
        }
        return Create(value, reader);
    }

    /// <summary>
    /// Has no fields of its own; kept unknown fields are the only output.
    /// </summary>
    private static void Write(S.DeleteAccount value, ProtoWriter writer) {
        CheckType(value, typeof(S.DeleteAccount));
        ProtoWriter.AppendExtensionData(value, writer);
    }

    /// <summary>
    /// All fields land in extension data, and an empty body still yields an instance.
    /// </summary>
    private static S.DeleteAccount Read(S.DeleteAccount value, ProtoReader reader) {
        while (reader.ReadFieldHeader() > 0) {
            value = Create(value, reader);
            reader.AppendExtensionData(value);
        }
        return Create(value, reader);
    }

    /// <summary>
    /// Like the other field-less types, this writes only kept unknown fields.
    /// </summary>
    private static void Write(S.GetLeaderboardRequest value, ProtoWriter writer) {
        CheckType(value, typeof(S.GetLeaderboardRequest));
        ProtoWriter.AppendExtensionData(value, writer);
    }

    /// <summary>
    /// Same empty-message pattern: unknown fields are stored, and the result is never null.
    /// </summary>
    private static S.GetLeaderboardRequest Read(S.GetLeaderboardRequest value, ProtoReader reader) {
        while (reader.ReadFieldHeader() > 0) {
            value = Create(value, reader);
            reader.AppendExtensionData(value);
        }
        return Create(value, reader);
    }

    /// <summary>
    /// Writes only fields 2 and 6. Field numbers 1 and 3 to 5 are not mapped here, so if they are
    /// received they go to extension data and are written back after these two.
    /// </summary>
    private static void Write(S.GetProfileByFacebookIdRequest value, ProtoWriter writer) {
        CheckType(value, typeof(S.GetProfileByFacebookIdRequest));
        WriteStringField(2, value.FacebookId, writer);
        WriteInt32Field(6, value.PlayerId, writer);
        ProtoWriter.AppendExtensionData(value, writer);
    }

    private static S.GetProfileByFacebookIdRequest Read(S.GetProfileByFacebookIdRequest value, ProtoReader reader) {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0) {
            value = Create(value, reader);
            switch (field) {
            case 2:
                // A null result leaves the earlier value in place. If field 2 occurs again, the
                // later value overwrites the earlier one.
                string text = reader.ReadString();
                if (text != null) {
                    value.FacebookId = text;
                }
                break;
            case 6:
                // For scalar fields, the last occurrence wins.
                value.PlayerId = reader.ReadInt32();
                break;
            default:
                reader.AppendExtensionData(value);
                break;
            }
        }
        return Create(value, reader);
    }

    /// <summary>
    /// Writes a string in field 1 and a byte payload in field 2. An empty string is dropped, while
    /// an empty array is kept.
    /// </summary>
    private static void Write(S.GetProfileByFacebookIdResponse value, ProtoWriter writer) {
        CheckType(value, typeof(S.GetProfileByFacebookIdResponse));
        WriteStringField(1, value.FacebookId, writer);
        WriteBytesField(2, value.Profile, writer);
        ProtoWriter.AppendExtensionData(value, writer);
    }

    private static S.GetProfileByFacebookIdResponse Read(S.GetProfileByFacebookIdResponse value, ProtoReader reader) {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0) {
            value = Create(value, reader);
            switch (field) {
            case 1:
                string text = reader.ReadString();
                if (text != null) {
                    value.FacebookId = text;
                }
                break;
            case 2:
                // The profile bytes are appended to any bytes already on the instance, so reading
                // into a filled object extends the array instead of replacing it.
                byte[] data = ProtoReader.AppendBytes(value.Profile, reader);
                if (data != null) {
                    value.Profile = data;
                }
                break;
            default:
                reader.AppendExtensionData(value);
                break;
            }
        }
        return Create(value, reader);
    }

    /// <summary>
    /// Writes two repeated fields in unpacked form: one header per string in field 1 and one varint
    /// header per integer in field 2. A null list writes nothing.
    /// </summary>
    private static void Write(S.GetRandomUserIds value, ProtoWriter writer) {
        CheckType(value, typeof(S.GetRandomUserIds));
        List<string> facebookIds = value.IgnoreFacebookIds;
        if (facebookIds != null) {
            foreach (string id in facebookIds) {
                ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
                ProtoWriter.WriteString(id, writer);
            }
        }
        List<int> playerIds = value.IgnorePlayerIds;
        if (playerIds != null) {
            foreach (int id in playerIds) {
                ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
                ProtoWriter.WriteInt32(id, writer);
            }
        }
        ProtoWriter.AppendExtensionData(value, writer);
    }

    private static S.GetRandomUserIds Read(S.GetRandomUserIds value, ProtoReader reader) {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0) {
            value = Create(value, reader);
            switch (field) {
            case 1:
                // Consecutive field 1 strings are read in one pass of the do-while loop.
                List<string> facebookIds = value.IgnoreFacebookIds ?? new List<string>();
                int fieldNumber = reader.FieldNumber;
                do {
                    facebookIds.Add(reader.ReadString());
                } while (reader.TryReadFieldHeader(fieldNumber));
                break;
            case 2:
                // ReadInt32List handles both packed and unpacked encodings of field 2.
                ReadInt32List(value.IgnorePlayerIds ?? new List<int>(), reader);
                break;
            default:
                reader.AppendExtensionData(value);
                break;
            }
        }
        return Create(value, reader);
    }

    /// <summary>
    /// Writes each id as its own varint entry in field 1, never packed. The reader still accepts
    /// the packed form.
    /// </summary>
    private static void Write(S.GetRandomUserIdsResponse value, ProtoWriter writer) {
        CheckType(value, typeof(S.GetRandomUserIdsResponse));
        List<int> userIds = value.UserIds;
        if (userIds != null) {
            foreach (int id in userIds) {
                ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
                ProtoWriter.WriteInt32(id, writer);
            }
        }
        ProtoWriter.AppendExtensionData(value, writer);
    }

    private static S.GetRandomUserIdsResponse Read(S.GetRandomUserIdsResponse value, ProtoReader reader) {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0) {
            value = Create(value, reader);
            if (field == 1) {
                // Uses the same dual-encoding reader as the ignore list, for field 1.
                ReadInt32List(value.UserIds ?? new List<int>(), reader);
            } else {
                reader.AppendExtensionData(value);
            }
        }
        return Create(value, reader);
    }

    /// <summary>
    /// Writes one optional byte field, number 1, which is omitted only when null.
    /// </summary>
    private static void Write(S.InitRequest value, ProtoWriter writer) {
        CheckType(value, typeof(S.InitRequest));
        WriteBytesField(1, value.State, writer);
        ProtoWriter.AppendExtensionData(value, writer);
    }

    private static S.InitRequest Read(S.InitRequest value, ProtoReader reader) {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0) {
            value = Create(value, reader);
            if (field == 1) {
                // The incoming bytes are appended to any state already on the instance.
                byte[] data = ProtoReader.AppendBytes(value.State, reader);
                if (data != null) {
                    value.State = data;
                }
            } else {
                reader.AppendExtensionData(value);
            }
        }
        return Create(value, reader);
    }

    /// <summary>
    /// Writes a repeated message field (1), an optional child (2), two flags (3, 4) and a long (5).
    /// </summary>
    private static void Write(S.LeaderboardResponse value, ProtoWriter writer) {
        CheckType(value, typeof(S.LeaderboardResponse));
        List<S.LeaderboardUserState> topStates = value.TopStates;
        if (topStates != null) {
            // Each top state gets its own length-delimited field 1 entry. This repeats the
            // WriteSubItem steps inline for every element.
            foreach (S.LeaderboardUserState state in topStates) {
                ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
                SubItemToken token = ProtoWriter.StartSubItem(state, writer);
                Write(state, writer);
                ProtoWriter.EndSubItem(token, writer);
            }
        }
        // The method group Write resolves to the S.LeaderboardUserInfo overload, inferred from the
        // property's type.
        WriteSubItem(2, value.PlayerState, Write, writer);
        // False flags and a zero TimeLeft are not sent, so the reader keeps its defaults for them.
        WriteBooleanField(3, value.ShowTimer, writer);
        WriteBooleanField(4, value.IsTowerFinished, writer);
        WriteInt64Field(5, value.TimeLeft, writer);
        ProtoWriter.AppendExtensionData(value, writer);
    }

    private static S.LeaderboardResponse Read(S.LeaderboardResponse value, ProtoReader reader) {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0) {
            value = Create(value, reader);
            switch (field) {
            case 1:
                List<S.LeaderboardUserState> topStates = value.TopStates ?? new List<S.LeaderboardUserState>();
                int fieldNumber = reader.FieldNumber;
                do {
                    // Passing null as the existing value makes every entry a new object, so
                    // consecutive entries never merge.
                    topStates.Add(ReadSubItem<S.LeaderboardUserState>(null, Read, reader));
                } while (reader.TryReadFieldHeader(fieldNumber));
                break;
            case 2:
                // Field 2 is read into the current player state, so several field 2 occurrences
                // merge into one object.
                S.LeaderboardUserInfo playerState = ReadSubItem(value.PlayerState, Read, reader);
                if (playerState != null) {
                    value.PlayerState = playerState;
                }
                break;
            case 3:
                value.ShowTimer = reader.ReadBoolean();
                break;
            case 4:
                value.IsTowerFinished = reader.ReadBoolean();
                break;
            case 5:
                value.TimeLeft = reader.ReadInt64();
                break;
            default:
                reader.AppendExtensionData(value);
                break;
            }
        }
        return Create(value, reader);
    }

    /// <summary>
    /// Uses field numbers 2 to 4. Field 1 is not mapped by this type.
    /// </summary>
    private static void Write(S.LeaderboardUserInfo value, ProtoWriter writer) {
        CheckType(value, typeof(S.LeaderboardUserInfo));
        WriteInt32Field(2, value.UserId, writer);
        WriteInt32Field(3, value.LeaderboardIndex, writer);
        WriteInt64Field(4, value.LeaderboardPoints, writer);
        ProtoWriter.AppendExtensionData(value, writer);
    }

    /// <summary>
    /// A field 1 received here is kept as extension data, because no case handles it.
    /// </summary>
    private static S.LeaderboardUserInfo Read(S.LeaderboardUserInfo value, ProtoReader reader) {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0) {
            value = Create(value, reader);
            switch (field) {
            case 2:
                value.UserId = reader.ReadInt32();
                break;
            case 3:
                value.LeaderboardIndex = reader.ReadInt32();
                break;
            case 4:
                value.LeaderboardPoints = reader.ReadInt64();
                break;
            default:
                reader.AppendExtensionData(value);
                break;
            }
        }
        return Create(value, reader);
    }

    /// <summary>
    /// Numbering skips 3, so a received field 3 goes to extension data and is written again after
    /// field 5.
    /// </summary>
    private static void Write(S.LeaderboardUserState value, ProtoWriter writer) {
        CheckType(value, typeof(S.LeaderboardUserState));
        WriteStringField(1, value.Name, writer);
        WriteStringField(2, value.Country, writer);
        WriteInt32Field(4, value.UserId, writer);
        WriteInt64Field(5, value.LeaderboardPoints, writer);
        ProtoWriter.AppendExtensionData(value, writer);
    }

    /// <summary>
    /// Both string cases share the text local and keep the earlier value when null comes back.
    /// </summary>
    private static S.LeaderboardUserState Read(S.LeaderboardUserState value, ProtoReader reader) {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0) {
            value = Create(value, reader);
            string text;
            switch (field) {
            case 1:
                text = reader.ReadString();
                if (text != null) {
                    value.Name = text;
                }
                break;
            case 2:
                text = reader.ReadString();
                if (text != null) {
                    value.Country = text;
                }
                break;
            case 4:
                value.UserId = reader.ReadInt32();
                break;
            case 5:
                value.LeaderboardPoints = reader.ReadInt64();
                break;
            default:
                reader.AppendExtensionData(value);
                break;
            }
        }
        return Create(value, reader);
    }

    /// <summary>
    /// Writes a bare enum as field 1 every time, even for 0. The NetworkId inside Request, by
    /// contrast, omits 0.
    /// </summary>
    private static void Write(S.NetworkType value, ProtoWriter writer) {
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
        WriteNetworkTypeValue(value, writer);
    }

    /// <summary>
    /// Ignores the incoming value; the result comes only from the varint on the wire.
    /// </summary>
    private static S.NetworkType Read(S.NetworkType value, ProtoReader reader) {
        return ReadNetworkTypeValue(reader);
    }

    /// <summary>
    /// Writes fields 2 and 3 as varints and omits zero values.
    /// </summary>
    private static void Write(S.ProcessCommandsBatchRequest value, ProtoWriter writer) {
        CheckType(value, typeof(S.ProcessCommandsBatchRequest));
        WriteInt32Field(2, value.hashCode, writer);
        WriteInt32Field(3, value.CommandCount, writer);
        ProtoWriter.AppendExtensionData(value, writer);
    }

    private static S.ProcessCommandsBatchRequest Read(S.ProcessCommandsBatchRequest value, ProtoReader reader) {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0) {
            value = Create(value, reader);
            switch (field) {
            case 2:
                value.hashCode = reader.ReadInt32();
                break;
            case 3:
                value.CommandCount = reader.ReadInt32();
                break;
            default:
                reader.AppendExtensionData(value);
                break;
            }
        }
        return Create(value, reader);
    }

    /// <summary>
    /// Writes strings in fields 2 and 5 and floats in fields 3 and 4, each dropped when it holds
    /// its default.
    /// </summary>
    private static void Write(S.RegisterPayment value, ProtoWriter writer) {
        CheckType(value, typeof(S.RegisterPayment));
        WriteStringField(2, value.userName, writer);
        WriteSingleField(3, value.paymentAmountOut, writer);
        WriteSingleField(4, value.paymentAmountLocal, writer);
        WriteStringField(5, value.paymentCurrency, writer);
        ProtoWriter.AppendExtensionData(value, writer);
    }

    private static S.RegisterPayment Read(S.RegisterPayment value, ProtoReader reader) {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0) {
            value = Create(value, reader);
            string text;
            switch (field) {
            case 2:
                text = reader.ReadString();
                if (text != null) {
                    value.userName = text;
                }
                break;
            case 3:
                // ReadSingle expects the four-byte Fixed32 encoding that WriteSingleField
                // produces.
                value.paymentAmountOut = reader.ReadSingle();
                break;
            case 4:
                value.paymentAmountLocal = reader.ReadSingle();
                break;
            case 5:
                text = reader.ReadString();
                if (text != null) {
                    value.paymentCurrency = text;
                }
                break;
            default:
                reader.AppendExtensionData(value);
                break;
            }
        }
        return Create(value, reader);
    }

    /// <summary>
    /// Writes one optional byte field, number 1, which is omitted only when null.
    /// </summary>
    private static void Write(S.ReplaceStateRequest value, ProtoWriter writer) {
        CheckType(value, typeof(S.ReplaceStateRequest));
        WriteBytesField(1, value.State, writer);
        ProtoWriter.AppendExtensionData(value, writer);
    }

    private static S.ReplaceStateRequest Read(S.ReplaceStateRequest value, ProtoReader reader) {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0) {
            value = Create(value, reader);
            if (field == 1) {
                // As in the other state readers, repeated field 1 payloads are joined into one
                // array.
                byte[] data = ProtoReader.AppendBytes(value.State, reader);
                if (data != null) {
                    value.State = data;
                }
            } else {
                reader.AppendExtensionData(value);
            }
        }
        return Create(value, reader);
    }

    /// <summary>
    /// Writes an envelope with six scalar fields and fifteen optional child messages in fields 1 to
    /// 21, in ascending order, followed by kept unknown fields.
    /// </summary>
    private static void Write(S.Request value, ProtoWriter writer) {
        CheckType(value, typeof(S.Request));
        WriteInt32Field(1, value.UserId, writer);
        S.NetworkType networkId = value.NetworkId;
        // A NetworkId of 0 is treated as the default and omitted. A nonzero value outside 1..6 is
        // refused by WriteNetworkTypeValue.
        if (networkId != 0) {
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
            WriteNetworkTypeValue(networkId, writer);
        }
        WriteInt32Field(3, value.SessionId, writer);
        // Each WriteSubItem call picks the Write overload that matches the property type. A null
        // child is simply absent from the output.
        WriteSubItem(4, value.InitRequest, Write, writer);
        WriteSubItem(5, value.ProcessCommandsBatchRequest, Write, writer);
        WriteSubItem(6, value.ResetRequest, Write, writer);
        WriteStringField(7, value.DeviceUniqueId, writer);
        WriteSubItem(8, value.SetFacebookIdRequest, Write, writer);
        WriteSubItem(9, value.GetProfileByFacebookIdRequest, Write, writer);
        WriteSubItem(10, value.GetRandomUserIds, Write, writer);
        WriteInt32Field(11, value.Version, writer);
        WriteSubItem(12, value.SyncTime, Write, writer);
        WriteSubItem(13, value.ReplaceStateRequest, Write, writer);
        WriteSubItem(14, value.RegisterPayment, Write, writer);
        WriteInt32Field(15, value.SerialNumber, writer);
        WriteSubItem(16, value.SendFeedback, Write, writer);
        WriteSubItem(17, value.AddPolicyLog, Write, writer);
        WriteSubItem(18, value.DeleteAccount, Write, writer);
        WriteSubItem(19, value.GetLeaderboard, Write, writer);
        WriteSubItem(20, value.SetPlayGamesIdRequest, Write, writer);
        WriteSubItem(21, value.SetGameCenterIdRequest, Write, writer);
        ProtoWriter.AppendExtensionData(value, writer);
    }

    /// <summary>
    /// Each child-message case reads into the child already on the Request, so repeated occurrences
    /// merge. The null check keeps the old child whenever the sub-reader returns none.
    /// </summary>
    private static S.Request Read(S.Request value, ProtoReader reader) {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0) {
            value = Create(value, reader);
            switch (field) {
            case 1:
                value.UserId = reader.ReadInt32();
                break;
            case 2:
                // An out-of-range network type raises the enum error here instead of being stored.
                value.NetworkId = ReadNetworkTypeValue(reader);
                break;
            case 3:
                value.SessionId = reader.ReadInt32();
                break;
            case 4:
                // ReadSubItem limits the nested Read to the child's length-prefixed span.
                S.InitRequest initRequest = ReadSubItem(value.InitRequest, Read, reader);
                if (initRequest != null) {
                    value.InitRequest = initRequest;
                }
                break;
            case 5:
                S.ProcessCommandsBatchRequest batchRequest = ReadSubItem(value.ProcessCommandsBatchRequest, Read, reader);
                if (batchRequest != null) {
                    value.ProcessCommandsBatchRequest = batchRequest;
                }
                break;
            case 6:
                S.ResetRequest resetRequest = ReadSubItem(value.ResetRequest, Read, reader);
                if (resetRequest != null) {
                    value.ResetRequest = resetRequest;
                }
                break;
            case 7:
                string deviceUniqueId = reader.ReadString();
                if (deviceUniqueId != null) {
                    value.DeviceUniqueId = deviceUniqueId;
                }
                break;
            case 8:
                S.SetFacebookIdRequest setFacebookIdRequest = ReadSubItem(value.SetFacebookIdRequest, Read, reader);
                if (setFacebookIdRequest != null) {
                    value.SetFacebookIdRequest = setFacebookIdRequest;
                }
                break;
            case 9:
                S.GetProfileByFacebookIdRequest profileRequest = ReadSubItem(value.GetProfileByFacebookIdRequest, Read, reader);
                if (profileRequest != null) {
                    value.GetProfileByFacebookIdRequest = profileRequest;
                }
                break;
            case 10:
                S.GetRandomUserIds randomUserIds = ReadSubItem(value.GetRandomUserIds, Read, reader);
                if (randomUserIds != null) {
                    value.GetRandomUserIds = randomUserIds;
                }
                break;
            case 11:
                // Version, SessionId, UserId and SerialNumber are plain varints, and the last
                // occurrence wins.
                value.Version = reader.ReadInt32();
                break;
            case 12:
                S.SyncTime syncTime = ReadSubItem(value.SyncTime, Read, reader);
                if (syncTime != null) {
                    value.SyncTime = syncTime;
                }
                break;
            case 13:
                S.ReplaceStateRequest replaceStateRequest = ReadSubItem(value.ReplaceStateRequest, Read, reader);
                if (replaceStateRequest != null) {
                    value.ReplaceStateRequest = replaceStateRequest;
                }
                break;
            case 14:
                S.RegisterPayment registerPayment = ReadSubItem(value.RegisterPayment, Read, reader);
                if (registerPayment != null) {
                    value.RegisterPayment = registerPayment;
                }
                break;
            case 15:
                value.SerialNumber = reader.ReadInt32();
                break;
            case 16:
                S.SendFeedback sendFeedback = ReadSubItem(value.SendFeedback, Read, reader);
                if (sendFeedback != null) {
                    value.SendFeedback = sendFeedback;
                }
                break;
            case 17:
                S.AddPolicyLog addPolicyLog = ReadSubItem(value.AddPolicyLog, Read, reader);
                if (addPolicyLog != null) {
                    value.AddPolicyLog = addPolicyLog;
                }
                break;
            case 18:
                S.DeleteAccount deleteAccount = ReadSubItem(value.DeleteAccount, Read, reader);
                if (deleteAccount != null) {
                    value.DeleteAccount = deleteAccount;
                }
                break;
            case 19:
                S.GetLeaderboardRequest leaderboardRequest = ReadSubItem(value.GetLeaderboard, Read, reader);
                if (leaderboardRequest != null) {
                    value.GetLeaderboard = leaderboardRequest;
                }
                break;
            case 20:
                S.SetPlayGamesIdRequest playGamesRequest = ReadSubItem(value.SetPlayGamesIdRequest, Read, reader);
                if (playGamesRequest != null) {
                    value.SetPlayGamesIdRequest = playGamesRequest;
                }
                break;
            case 21:
                S.SetGameCenterIdRequest gameCenterRequest = ReadSubItem(value.SetGameCenterIdRequest, Read, reader);
                if (gameCenterRequest != null) {
                    value.SetGameCenterIdRequest = gameCenterRequest;
                }
                break;
            default:
                reader.AppendExtensionData(value);
                break;
            }
        }
        return Create(value, reader);
    }

    /// <summary>
    /// Has no fields; kept unknown fields are the only output.
    /// </summary>
    private static void Write(S.ResetRequest value, ProtoWriter writer) {
        CheckType(value, typeof(S.ResetRequest));
        ProtoWriter.AppendExtensionData(value, writer);
    }

    /// <summary>
    /// All fields go to extension data, and an empty body still yields an instance.
    /// </summary>
    private static S.ResetRequest Read(S.ResetRequest value, ProtoReader reader) {
        while (reader.ReadFieldHeader() > 0) {
            value = Create(value, reader);
            reader.AppendExtensionData(value);
        }
        return Create(value, reader);
    }

    /// <summary>
    /// Writes the status envelope: code, stack-trace text, player id, long timestamp and serial
    /// number, in fields 1 to 5.
    /// </summary>
    private static void Write(S.Response value, ProtoWriter writer) {
        CheckType(value, typeof(S.Response));
        S.ResponseCode responseCode = value.ResponseCode;
        // A code equal to DefaultResponseCode (1) is omitted, while codes 2 to 14 are written. For
        // example, a code of 0 is not the default, so it reaches WriteResponseCodeValue and is
        // refused there by the 1..14 check.
        if ((int)responseCode != DefaultResponseCode) {
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
            WriteResponseCodeValue(responseCode, writer);
        }
        WriteStringField(2, value.ServerStackTrace, writer);
        WriteInt32Field(3, value.PlayerId, writer);
        WriteInt64Field(4, value.Timestamp, writer);
        WriteInt32Field(5, value.RequestSerialNumber, writer);
        ProtoWriter.AppendExtensionData(value, writer);
    }

    private static S.Response Read(S.Response value, ProtoReader reader) {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0) {
            value = Create(value, reader);
            switch (field) {
            case 1:
                // When field 1 is absent, ResponseCode keeps whatever the created object held.
                value.ResponseCode = ReadResponseCodeValue(reader);
                break;
            case 2:
                string text = reader.ReadString();
                if (text != null) {
                    value.ServerStackTrace = text;
                }
                break;
            case 3:
                value.PlayerId = reader.ReadInt32();
                break;
            case 4:
                value.Timestamp = reader.ReadInt64();
                break;
            case 5:
                value.RequestSerialNumber = reader.ReadInt32();
                break;
            default:
                reader.AppendExtensionData(value);
                break;
            }
        }
        return Create(value, reader);
    }

    /// <summary>
    /// Writes a bare response code as field 1 every time, including code 1.
    /// </summary>
    private static void Write(S.ResponseCode value, ProtoWriter writer) {
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
        WriteResponseCodeValue(value, writer);
    }

    /// <summary>
    /// Ignores the incoming value and reads the code from the wire, with the range check applied.
    /// </summary>
    private static S.ResponseCode Read(S.ResponseCode value, ProtoReader reader) {
        return ReadResponseCodeValue(reader);
    }

    /// <summary>
    /// Writes three optional strings in fields 1 to 3, each dropped when null or empty.
    /// </summary>
    private static void Write(S.SendFeedback value, ProtoWriter writer) {
        CheckType(value, typeof(S.SendFeedback));
        WriteStringField(1, value.email, writer);
        WriteStringField(2, value.caption, writer);
        WriteStringField(3, value.description, writer);
        ProtoWriter.AppendExtensionData(value, writer);
    }

    /// <summary>
    /// Null reads leave the earlier text unchanged, and the last non-null occurrence of each field
    /// wins.
    /// </summary>
    private static S.SendFeedback Read(S.SendFeedback value, ProtoReader reader) {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0) {
            value = Create(value, reader);
            string text;
            switch (field) {
            case 1:
                text = reader.ReadString();
                if (text != null) {
                    value.email = text;
                }
                break;
            case 2:
                text = reader.ReadString();
                if (text != null) {
                    value.caption = text;
                }
                break;
            case 3:
                text = reader.ReadString();
                if (text != null) {
                    value.description = text;
                }
                break;
            default:
                reader.AppendExtensionData(value);
                break;
            }
        }
        return Create(value, reader);
    }

    /// <summary>
    /// Writes an id string in field 1 and a flag in field 2 that is sent only when true.
    /// </summary>
    private static void Write(S.SetFacebookIdRequest value, ProtoWriter writer) {
        CheckType(value, typeof(S.SetFacebookIdRequest));
        WriteStringField(1, value.FacebookId, writer);
        WriteBooleanField(2, value.Forced, writer);
        ProtoWriter.AppendExtensionData(value, writer);
    }

    private static S.SetFacebookIdRequest Read(S.SetFacebookIdRequest value, ProtoReader reader) {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0) {
            value = Create(value, reader);
            switch (field) {
            case 1:
                string text = reader.ReadString();
                if (text != null) {
                    value.FacebookId = text;
                }
                break;
            case 2:
                value.Forced = reader.ReadBoolean();
                break;
            default:
                reader.AppendExtensionData(value);
                break;
            }
        }
        return Create(value, reader);
    }

    /// <summary>
    /// Writes a Success flag in field 1 and a new player id in field 2. False and 0 are not sent,
    /// so the reader cannot tell an absent field from those values.
    /// </summary>
    private static void Write(S.SetFacebookIdResponse value, ProtoWriter writer) {
        CheckType(value, typeof(S.SetFacebookIdResponse));
        WriteBooleanField(1, value.Success, writer);
        WriteInt32Field(2, value.NewPlayerId, writer);
        ProtoWriter.AppendExtensionData(value, writer);
    }

    private static S.SetFacebookIdResponse Read(S.SetFacebookIdResponse value, ProtoReader reader) {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0) {
            value = Create(value, reader);
            switch (field) {
            case 1:
                value.Success = reader.ReadBoolean();
                break;
            case 2:
                value.NewPlayerId = reader.ReadInt32();
                break;
            default:
                reader.AppendExtensionData(value);
                break;
            }
        }
        return Create(value, reader);
    }

    /// <summary>
    /// Uses the same layout as the other id requests: a string in field 1 and the Forced flag in
    /// field 2.
    /// </summary>
    private static void Write(S.SetGameCenterIdRequest value, ProtoWriter writer) {
        CheckType(value, typeof(S.SetGameCenterIdRequest));
        WriteStringField(1, value.GameCenterId, writer);
        WriteBooleanField(2, value.Forced, writer);
        ProtoWriter.AppendExtensionData(value, writer);
    }

    private static S.SetGameCenterIdRequest Read(S.SetGameCenterIdRequest value, ProtoReader reader) {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0) {
            value = Create(value, reader);
            switch (field) {
            case 1:
                string text = reader.ReadString();
                if (text != null) {
                    value.GameCenterId = text;
                }
                break;
            case 2:
                value.Forced = reader.ReadBoolean();
                break;
            default:
                reader.AppendExtensionData(value);
                break;
            }
        }
        return Create(value, reader);
    }

    /// <summary>
    /// Uses the same layout as the other id responses: Success in field 1 and NewPlayerId in field
    /// 2, with defaults left out.
    /// </summary>
    private static void Write(S.SetGameCenterIdResponse value, ProtoWriter writer) {
        CheckType(value, typeof(S.SetGameCenterIdResponse));
        WriteBooleanField(1, value.Success, writer);
        WriteInt32Field(2, value.NewPlayerId, writer);
        ProtoWriter.AppendExtensionData(value, writer);
    }

    private static S.SetGameCenterIdResponse Read(S.SetGameCenterIdResponse value, ProtoReader reader) {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0) {
            value = Create(value, reader);
            switch (field) {
            case 1:
                value.Success = reader.ReadBoolean();
                break;
            case 2:
                value.NewPlayerId = reader.ReadInt32();
                break;
            default:
                reader.AppendExtensionData(value);
                break;
            }
        }
        return Create(value, reader);
    }

    /// <summary>
    /// Writes an id string in field 1 and Forced in field 2, following the same skip rules.
    /// </summary>
    private static void Write(S.SetPlayGamesIdRequest value, ProtoWriter writer) {
        CheckType(value, typeof(S.SetPlayGamesIdRequest));
        WriteStringField(1, value.PlayGamesId, writer);
        WriteBooleanField(2, value.Forced, writer);
        ProtoWriter.AppendExtensionData(value, writer);
    }

    private static S.SetPlayGamesIdRequest Read(S.SetPlayGamesIdRequest value, ProtoReader reader) {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0) {
            value = Create(value, reader);
            switch (field) {
            case 1:
                string text = reader.ReadString();
                if (text != null) {
                    value.PlayGamesId = text;
                }
                break;
            case 2:
                value.Forced = reader.ReadBoolean();
                break;
            default:
                reader.AppendExtensionData(value);
                break;
            }
        }
        return Create(value, reader);
    }

    /// <summary>
    /// Writes Success and NewPlayerId in fields 1 and 2, omitted when false or 0.
    /// </summary>
    private static void Write(S.SetPlayGamesIdResponse value, ProtoWriter writer) {
        CheckType(value, typeof(S.SetPlayGamesIdResponse));
        WriteBooleanField(1, value.Success, writer);
        WriteInt32Field(2, value.NewPlayerId, writer);
        ProtoWriter.AppendExtensionData(value, writer);
    }

    private static S.SetPlayGamesIdResponse Read(S.SetPlayGamesIdResponse value, ProtoReader reader) {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0) {
            value = Create(value, reader);
            switch (field) {
            case 1:
                value.Success = reader.ReadBoolean();
                break;
            case 2:
                value.NewPlayerId = reader.ReadInt32();
                break;
            default:
                reader.AppendExtensionData(value);
                break;
            }
        }
        return Create(value, reader);
    }

    /// <summary>
    /// Has no fields of its own; only kept unknown fields are written.
    /// </summary>
    private static void Write(S.SyncTime value, ProtoWriter writer) {
        CheckType(value, typeof(S.SyncTime));
        ProtoWriter.AppendExtensionData(value, writer);
    }

    /// <summary>
    /// All fields go to extension data, and an empty body still yields an instance.
    /// </summary>
    private static S.SyncTime Read(S.SyncTime value, ProtoReader reader) {
        while (reader.ReadFieldHeader() > 0) {
            value = Create(value, reader);
            reader.AppendExtensionData(value);
        }
        return Create(value, reader);
    }

    /// <summary>
    /// Returns the key from knownTypes, or -1 for a type this model does not handle. The lookup
    /// matches the exact Type, so a derived type also gets -1.
    /// </summary>
    protected override int GetKeyImpl(Type key) {
        int index;
        if (knownTypes.TryGetValue(key, out index)) {
            return index;
        }
        return -1;
    }

    /// <summary>
    /// Dispatches on the key from GetKeyImpl, so each case must agree with the static constructor's
    /// table; for example, key 17 must cast to S.Request. An unknown key writes nothing.
    /// </summary>
    protected override void Serialize(int key, object value, ProtoWriter dest) {
        switch (key) {
        default:
            return;
        case 0:
            Write((S.AddPolicyLog)value, dest);
            return;
        case 1:
            Write((S.BenchmarkRequest)value, dest);
            return;
        case 2:
            Write((S.DataCollection)value, dest);
            return;
        case 3:
            Write((S.DeleteAccount)value, dest);
            return;
        case 4:
            Write((S.GetLeaderboardRequest)value, dest);
            return;
        case 5:
            Write((S.GetProfileByFacebookIdRequest)value, dest);
            return;
        case 6:
            Write((S.GetProfileByFacebookIdResponse)value, dest);
            return;
        case 7:
            Write((S.GetRandomUserIds)value, dest);
            return;
        case 8:
            Write((S.GetRandomUserIdsResponse)value, dest);
            return;
        case 9:
            Write((S.InitRequest)value, dest);
            return;
        case 10:
            Write((S.LeaderboardResponse)value, dest);
            return;
        case 11:
            Write((S.LeaderboardUserInfo)value, dest);
            return;
        case 12:
            Write((S.LeaderboardUserState)value, dest);
            return;
        case 13:
            // Key 13 is an enum. The boxed value is unboxed and written as field 1.
            Write((S.NetworkType)value, dest);
            return;
        case 14:
            Write((S.ProcessCommandsBatchRequest)value, dest);
            return;
        case 15:
            Write((S.RegisterPayment)value, dest);
            return;
        case 16:
            Write((S.ReplaceStateRequest)value, dest);
            return;
        case 17:
            Write((S.Request)value, dest);
            return;
        case 18:
            Write((S.ResetRequest)value, dest);
            return;
        case 19:
            Write((S.Response)value, dest);
            return;
        case 20:
            Write((S.ResponseCode)value, dest);
            return;
        case 21:
            Write((S.SendFeedback)value, dest);
            return;
        case 22:
            Write((S.SetFacebookIdRequest)value, dest);
            return;
        case 23:
            Write((S.SetFacebookIdResponse)value, dest);
            return;
        case 24:
            Write((S.SetGameCenterIdRequest)value, dest);
            return;
        case 25:
            Write((S.SetGameCenterIdResponse)value, dest);
            return;
        case 26:
            Write((S.SetPlayGamesIdRequest)value, dest);
            return;
        case 27:
            Write((S.SetPlayGamesIdResponse)value, dest);
            return;
        case 28:
            Write((S.SyncTime)value, dest);
            return;
        }
    }

    /// <summary>
    /// Uses the same key order as Serialize. value is the object to fill, or null to let the Read
    /// create one; an unknown key yields null.
    /// </summary>
    protected override object Deserialize(int key, object value, ProtoReader source) {
        switch (key) {
        default:
            return null;
        case 0:
            return Read((S.AddPolicyLog)value, source);
        case 1:
            return Read((S.BenchmarkRequest)value, source);
        case 2:
            return Read((S.DataCollection)value, source);
        case 3:
            return Read((S.DeleteAccount)value, source);
        case 4:
            return Read((S.GetLeaderboardRequest)value, source);
        case 5:
            return Read((S.GetProfileByFacebookIdRequest)value, source);
        case 6:
            return Read((S.GetProfileByFacebookIdResponse)value, source);
        case 7:
            return Read((S.GetRandomUserIds)value, source);
        case 8:
            return Read((S.GetRandomUserIdsResponse)value, source);
        case 9:
            return Read((S.InitRequest)value, source);
        case 10:
            return Read((S.LeaderboardResponse)value, source);
        case 11:
            return Read((S.LeaderboardUserInfo)value, source);
        case 12:
            return Read((S.LeaderboardUserState)value, source);
        case 13:
            // Enum keys go through the boxed helpers, because a null value cannot be cast straight
            // to an enum.
            return ReadBoxedNetworkType(value, source);
        case 14:
            return Read((S.ProcessCommandsBatchRequest)value, source);
        case 15:
            return Read((S.RegisterPayment)value, source);
        case 16:
            return Read((S.ReplaceStateRequest)value, source);
        case 17:
            return Read((S.Request)value, source);
        case 18:
            return Read((S.ResetRequest)value, source);
        case 19:
            return Read((S.Response)value, source);
        case 20:
            return ReadBoxedResponseCode(value, source);
        case 21:
            return Read((S.SendFeedback)value, source);
        case 22:
            return Read((S.SetFacebookIdRequest)value, source);
        case 23:
            return Read((S.SetFacebookIdResponse)value, source);
        case 24:
            return Read((S.SetGameCenterIdRequest)value, source);
        case 25:
            return Read((S.SetGameCenterIdResponse)value, source);
        case 26:
            return Read((S.SetPlayGamesIdRequest)value, source);
        case 27:
            return Read((S.SetPlayGamesIdResponse)value, source);
        case 28:
            return Read((S.SyncTime)value, source);
        }
    }

    /// <summary>
    /// A non-null boxed value is unboxed only to choose the overload. The result comes from the
    /// wire in either case and is returned boxed.
    /// </summary>
    internal static object ReadBoxedNetworkType(object value, ProtoReader reader) {
        if (value != null) {
            return Read((S.NetworkType)value, reader);
        }
        return Read(default(S.NetworkType), reader);
    }

    /// <summary>
    /// Works the same way for response codes, and range errors surface from ReadResponseCodeValue.
    /// </summary>
    internal static object ReadBoxedResponseCode(object value, ProtoReader reader) {
        if (value != null) {
            return Read((S.ResponseCode)value, reader);
        }
        return Read(default(S.ResponseCode), reader);
    }

    /// <summary>
    /// Needs no setup, because the shared table is ready once the static constructor has run.
    /// </summary>
    public CommonMessagesSerializer() {
    }

    /// <summary>
    /// Runs once, before first use. Capacity 29 matches the 29 entries, keyed 0 to 28. Add throws
    /// on a duplicate type, so each type can appear only once.
    /// </summary>
    static CommonMessagesSerializer() {
        knownTypes = new Dictionary<Type, int>(29);
        // Entries run in alphabetical order of type name. Inserting one in the middle shifts every
        // later key, and both Serialize and Deserialize would then have to follow the change.
        knownTypes.Add(typeof(S.AddPolicyLog), 0);
        knownTypes.Add(typeof(S.BenchmarkRequest), 1);
        knownTypes.Add(typeof(S.DataCollection), 2);
        knownTypes.Add(typeof(S.DeleteAccount), 3);
        knownTypes.Add(typeof(S.GetLeaderboardRequest), 4);
        knownTypes.Add(typeof(S.GetProfileByFacebookIdRequest), 5);
        knownTypes.Add(typeof(S.GetProfileByFacebookIdResponse), 6);
        knownTypes.Add(typeof(S.GetRandomUserIds), 7);
        knownTypes.Add(typeof(S.GetRandomUserIdsResponse), 8);
        knownTypes.Add(typeof(S.InitRequest), 9);
        knownTypes.Add(typeof(S.LeaderboardResponse), 10);
        knownTypes.Add(typeof(S.LeaderboardUserInfo), 11);
        knownTypes.Add(typeof(S.LeaderboardUserState), 12);
        knownTypes.Add(typeof(S.NetworkType), 13);
        knownTypes.Add(typeof(S.ProcessCommandsBatchRequest), 14);
        knownTypes.Add(typeof(S.RegisterPayment), 15);
        knownTypes.Add(typeof(S.ReplaceStateRequest), 16);
        knownTypes.Add(typeof(S.Request), 17);
        knownTypes.Add(typeof(S.ResetRequest), 18);
        knownTypes.Add(typeof(S.Response), 19);
        knownTypes.Add(typeof(S.ResponseCode), 20);
        knownTypes.Add(typeof(S.SendFeedback), 21);
        knownTypes.Add(typeof(S.SetFacebookIdRequest), 22);
        knownTypes.Add(typeof(S.SetFacebookIdResponse), 23);
        knownTypes.Add(typeof(S.SetGameCenterIdRequest), 24);
        knownTypes.Add(typeof(S.SetGameCenterIdResponse), 25);
        knownTypes.Add(typeof(S.SetPlayGamesIdRequest), 26);
        knownTypes.Add(typeof(S.SetPlayGamesIdResponse), 27);
        knownTypes.Add(typeof(S.SyncTime), 28);
    }
}
