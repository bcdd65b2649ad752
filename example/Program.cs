/*
 * Round-trips one Request and one Response through CommonMessagesSerializer, printing each
 * message's bytes as hex and then the fields read back from those bytes.
 */
using System;
using System.IO;

public static class Program {
    public static void Main() {
        var serializer = new CommonMessagesSerializer();

        var request = new S.Request {
            UserId = 42, SessionId = 7, Version = 3, SerialNumber = 1,
            InitRequest = new S.InitRequest { State = new byte[] { 0xCA, 0xFE } },
            SendFeedback = new S.SendFeedback { email = "player@example.com", caption = "Hello", description = "Nice game" },
        };
        var stream = new MemoryStream();
        serializer.Serialize(stream, request);
        Console.WriteLine("Request bytes:  " + BitConverter.ToString(stream.ToArray()));
        // Serialize leaves the stream at its end. Without rewinding, Deserialize would see no
        // bytes, and readRequest.InitRequest would then be null when it is printed.
        stream.Position = 0;
        // Passing null as the existing object makes the serializer build a new Request instead of
        // merging into one.
        var readRequest = (S.Request)serializer.Deserialize(stream, null, typeof(S.Request));
        Console.WriteLine("Request read:   UserId={0} SessionId={1} Version={2} SerialNumber={3} State={4} Feedback={5}/{6}/{7}",
            readRequest.UserId, readRequest.SessionId, readRequest.Version, readRequest.SerialNumber,
            BitConverter.ToString(readRequest.InitRequest.State), readRequest.SendFeedback.email,
            readRequest.SendFeedback.caption, readRequest.SendFeedback.description);

        // Code 2 differs from the default of 1, so it shows up in the printed bytes; a code of 1
        // would not.
        var response = new S.Response { ResponseCode = (S.ResponseCode)2, PlayerId = 42, Timestamp = 1765000000, RequestSerialNumber = 1 };
        // A fresh stream keeps the response bytes from being written after the request bytes.
        stream = new MemoryStream();
        serializer.Serialize(stream, response);
        Console.WriteLine("Response bytes: " + BitConverter.ToString(stream.ToArray()));
        stream.Position = 0;
        var readResponse = (S.Response)serializer.Deserialize(stream, null, typeof(S.Response));
        Console.WriteLine("Response read:  ResponseCode={0} PlayerId={1} Timestamp={2} RequestSerialNumber={3}",
            (int)readResponse.ResponseCode, readResponse.PlayerId, readResponse.Timestamp, readResponse.RequestSerialNumber);
    }
}
