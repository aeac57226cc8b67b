/*
 * Declares enums for path speed (Slow 0, Speed 1), six program slots valued 0 to 5, and a view
 * kind whose None is 0.
 */
using System;

namespace ZenviNo
{
    /// <summary>
    /// 路径类型
    /// </summary>
    [Serializable]
    public enum Ctheadtype
    {
        Slow,  //低速
        Speed, //高速
    }
    public enum programnum
    {
        program0,
        program1,
        program2,
        program3,
        program4,
        program5,

    }
    /// <summary>
    /// 视图类型
    /// </summary>
    public enum CurForm
    {
        None,
        Scaner,
        TCPSever,
        TCPClient,
        LightController,
        Serial,
        PLCComm,
        UDP,
        MCClient,
        S7Client,
    }

}
