// Stand-in for the smart pen maker's SDK (TQLComm), which talks to the pen through its Bluetooth
// adapter. The device can't be had here. This is the SDK's callback interface: what the SDK user
// implements to hear from the adapter and the pen.
namespace TQLComm
{
    public interface PenEvent
    {
        void OnGetOIDType(uint oType);
        void OnSetOIDType(bool bSuccess);
        void onConfirmReceiveOfflineData(bool bSuccess);
        void onGetMCUFCode(string code);
        void OnGetPenCodeType(uint codetype);
        void onConnectionStatus(bool bConnected);
        void onContinueOfflineData(bool bSuccess);
        void onEndOfDownloadOfflineData(bool bEnd);
        void onGetAutoPowerOffTime(short Data);
        void onGetAutoPowerOnMode(bool bSetOn);
        void onGetBatteryPower(short Data);
        void onGetBeepStatus(bool bSetOn);
        void onGetCustomerID(uint ID1, uint ID2);
        void onGetElementCode(uint OID, uint SID, int Size);
        void onGetFWVersion(string strData);
        void onGetMCUFWVersion(string strData);
        void onGetMacAddress(string macAddress);
        void onGetOID4ElementCode(int SA, int SB, int SC, int SD, int index);
        void onGetOfflineDataNo(int Data);
        void onGetPenColor(short Data);
        void onGetPenLocalName(string localName);
        void onGetPressureCalibrationData(uint LData, uint HData);
        void onGetRTC(long Data);
        void onGetSensitivityLevel(short Data);
        void onGetUsedMemory(short Data);
        void onHIDGetReady(bool bReady);
        void onPauseOfflineData(bool bSuccess);
        void onReceiveDot(Dot dot, int count);
        void onReceiveOfflineData(Dot dot, int count);
        void onReceiveOriginalDot(Dot dot, int count);
        void onRemoveOfflineData(bool bRemoved);
        void onSetAutoPowerOffTime(bool bsuccess);
        void onSetAutoPowerOnMode(bool bsuccess);
        void onSetBeepStatus(bool bsuccess);
        void onSetCustomerID(bool bsuccess);
        void onSetElementCode(bool bSuccess);
        void onSetPenColor(bool bsuccess);
        void onSetPenLocalName(bool bsuccess);
        void onSetSensitivityLevel(bool bsuccess);
        void onStartDownloadOfflineData(bool bStart);
        void onStopDownloadOfflineData(bool bStart);
        void onWriteRTC(bool bsuccess);
        void DownloadOfflineDataRate(float Rate);
    }
}
