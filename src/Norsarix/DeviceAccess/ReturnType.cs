namespace Norsarix.DeviceAccess
{
    /// <summary>
    /// A device reply: its data and a return code (255 for success, else the device's error code).
    /// </summary>
    public class ReturnType
    {
        public string Data;
        public int ReturnCode;

        public ReturnType()
        {
        }

        public ReturnType(string data, int returnCode)
        {
            Data = data;
            ReturnCode = returnCode;
        }
    }
}
