/*
 * Defines a set of unsigned message identifier constants and one int identifier for other code to
 * use; nothing here runs logic.
 */
namespace SymeRo
{
    public class HidComm
    {
        public const uint Msg_ConnectDevice = 5555u;
        public const uint Msg_Close = 16u;
        public const uint Msg_Connect = 4133u;
        public const uint Msg_Register_softId = 4134u;
        public const uint Msg_UnRegister_softId = 4135u;
        public const uint MsgShortCutId = 17185u;
        public const uint MsgTuio_start = 13107u;
        public const int MyWM_But = 1026;
    }
}
