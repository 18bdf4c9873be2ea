/*
 * Builds one mobile-terminated message as a big-endian byte frame, sends it over a single TCP
 * connection and decodes a fixed 31-byte reply into a MessagingResult. ConnectAsync must finish
 * before SendMtMessageAsync is called, because the send uses the client's stream, and Dispose
 * closes the connection.
 */
using System;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using static System.Buffers.Binary.BinaryPrimitives;

namespace SBDDirectIp;

public enum MessageStatus : short
{
}

public record MessagingResult(uint ClientMsgId, uint IdReference, MessageStatus Status);

public sealed class DirectIpSession : IDisposable
{
    private readonly TcpClient _client = new();

    public Task ConnectAsync(string host, int port) => _client.ConnectAsync(host, port);

    public async Task<MessagingResult> SendMtMessageAsync(uint clientMsgId, string imei, byte[] payload)
    {
        // Big-endian: revision 1, length, MT header IE 0x41, MT payload IE 0x42.
        var message = new byte[30 + payload.Length];
        Span<byte> m = message;
        m[0] = 1;
        // The length field counts every byte after the first three, so a 10-byte payload gives a
        // 40-byte frame and a stored length of 37.
        WriteUInt16BigEndian(m[1..], (ushort)(m.Length - 3));
        m[3] = 0x41;
        m[5] = 21;
        WriteUInt32BigEndian(m[6..], clientMsgId);
        // The IMEI fills bytes 10 to 24, and the encoder throws if it needs more than 15 bytes;
        // bytes 25 and 26 are never written and stay zero.
        Encoding.ASCII.GetBytes(imei, m.Slice(10, 15));
        m[27] = 0x42;
        WriteUInt16BigEndian(m[28..], (ushort)payload.Length);
        payload.CopyTo(m[30..]);

        var stream = _client.GetStream();
        await stream.WriteAsync(message);
        var reply = new byte[31];
        // The read waits for all 31 reply bytes and throws if the stream ends first.
        await stream.ReadExactlyAsync(reply);
        return new(ReadUInt32BigEndian(reply.AsSpan(6)), ReadUInt32BigEndian(reply.AsSpan(25)),
            (MessageStatus)ReadInt16BigEndian(reply.AsSpan(29)));
    }

    public void Dispose() => _client.Dispose();
}
