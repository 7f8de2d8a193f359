namespace HidService
{
    /// <summary>
    /// Window messages the service's hook handles.
    /// </summary>
    public static class MSGPara
    {
        public const int WM_INPUT = 0x00FF;
    }
}
