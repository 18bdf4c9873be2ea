/*
 * Exposes the session to native callers as a C entry point. It converts the caller's UTF-8 strings
 * and payload pointer, connects, sends one message and writes the reply into the caller's struct.
 * Each call opens and disposes its own connection and blocks until the reply arrives.
 */
using System;
using System.Runtime.InteropServices;
using SBDDirectIp;

namespace SBDDirectIp.Native;

public static class Exports
{
    /// <summary>
    /// Default sequential layout: reordering fields changes what native callers read.
    /// </summary>
    public struct ConfirmationInfo
    {
        public uint ClientMsgId;
        public uint IdReference;
        public MessageStatus Status;
    }

    [UnmanagedCallersOnly(EntryPoint = "directip_send_mt")]
    public static unsafe int SendMt(
        byte* host,
        int port,
        uint clientMsgId,
        byte* imei,
        byte* payload,
        int payloadLen,
        ConfirmationInfo* confirmation)
    {
        try
        {
            string hostStr = Marshal.PtrToStringUTF8((IntPtr)host)!;
            string imeiStr = Marshal.PtrToStringUTF8((IntPtr)imei)!;

            using var session = new DirectIpSession();
            // The call blocks here because an UnmanagedCallersOnly method cannot be async.
            session.ConnectAsync(hostStr, port).Wait();

            // The payload is copied into a managed array, so the native buffer is only read during
            // this call.
            MessagingResult result = session.SendMtMessageAsync(
                clientMsgId,
                imeiStr,
                new ReadOnlySpan<byte>(payload, payloadLen).ToArray()
            ).GetAwaiter().GetResult();

            *confirmation = new ConfirmationInfo
            {
                ClientMsgId = result.ClientMsgId,
                IdReference = result.IdReference,
                Status = result.Status
            };

            return 0;
        }
        catch
        {
            // Any failure, such as a connection error or a short reply, returns -1 and leaves the
            // confirmation struct unwritten.
            return -1;
        }
    }
}
