// Stand-in for HslCommunication's Siemens PLC model enum (the PLC library cannot be had here).
namespace HslCommunication.Profinet.Siemens
{
    public enum SiemensPLCS
    {
        S1200 = 1,
        S300 = 2,
        S400 = 3,
        S1500 = 4,
        S200Smart = 5,
        S200 = 6,
    }
}
