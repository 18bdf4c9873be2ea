using SBDDirectIp;

namespace SBDDirectIp.Native;

public static class Exports
{
    public struct ConfirmationInfo
    {
        public uint ClientMsgId;
        public uint IdReference;
        public MessageStatus Status;
    }
}
