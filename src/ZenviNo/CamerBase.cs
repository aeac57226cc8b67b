using System;

namespace ZenviNo
{
    /// <summary>
    /// 相机基类（CamerProject保存的采集设备）
    /// </summary>
    [Serializable]
    public abstract class CamerBase
    {
    }
}
