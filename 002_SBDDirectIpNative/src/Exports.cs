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
}
