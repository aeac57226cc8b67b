using System;
using System.Runtime.InteropServices;


namespace ZenviNo
{
    /// <summary>
    /// 3D高速数据回调函数
    /// </summary>
    /// <param name="buffer"></param>
    /// <param name="size"></param>
    /// <param name="count"></param>
    /// <param name="notify"></param>
    /// <param name="user"></param>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void HighSpeedDataCallBack(IntPtr buffer, uint size, uint count, uint notify, uint user);

    /// <summary>
    /// batch回调01
    /// </summary>
    /// <param name="info"></param>
    /// <param name="DataObj"></param>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void SR7IF_BatchOneTimeCallBack(IntPtr info, IntPtr DataObj);
}
