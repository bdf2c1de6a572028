namespace Norsarix.DeviceAccess
{
    public class R_W_UTIL
    {
        public class VARIABLE_CLASS
        {
            // The inverter micro, where the country code and model are held.
            public const char Monitor_Readonly = '\x01';
        }
    }
}
