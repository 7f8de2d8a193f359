// Stand-in for the smart pen maker's SDK (TQLComm): the manager that opens the pen's Bluetooth
// adapter and passes what the pen sends to a PenEvent. No adapter or pen can be had here, so
// Init reports both as absent and nothing else ever arrives.
namespace TQLComm
{
    public class PenCommManager
    {
        private readonly PenEvent events;

        public PenCommManager(PenEvent events)
        {
            this.events = events;
        }

        public void Init()
        {
            events.onHIDGetReady(false);
            events.onConnectionStatus(false);
        }

        // Asks the pen for its clock; with no pen connected nothing answers.
        public void GetRTC()
        {
        }

        // Tells the pen to stop sending stored strokes; with no pen connected there is none to tell.
        public void StopDownloadOfflineData()
        {
        }
    }
}
