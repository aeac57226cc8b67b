using System;
using System.Runtime.InteropServices;

namespace VeldeTor
{
    /// <summary>
    /// 高速模式参数
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct LinearCmpDivParam
    {
        /// <summary>
        /// This packs several fields into one int, with one nibble per field. For example,
        /// high-speed on (1), axis 2, direction 1 and mode 3 gives 0x03010201.
        /// </summary>
        public int axis; //[bit3~0:是否使用高速模式],[bit11~8:选择轴],[bit19~16:轴移动方向],[bit27~24:模式]
        public int src;
        /// <summary>
        /// 轴移动方向
        ///0:负向
        ///1:正向
        /// </summary>
        public int dir;
        /// <summary>
        /// 高速位置
        /// </summary>
        public int startPos;
        /// <summary>
        /// 高速位置防抖动范围
        /// </summary>
        public int gateDistance;
        /// <summary>
        /// 高速位置防抖动时间
        /// </summary>
        public int gateTime;
        /// <summary>
        /// IO输出配置相关
        /// </summary>
        public byte data0;
        /// <summary>
        /// IO输出配置相关
        /// </summary>
        public byte data1;
        /// <summary>
        /// IO输出配置相关
        /// </summary>
        public byte data2;
        /// <summary>
        /// IO输出配置相关
        /// </summary>
        public byte data3;
    }
    /// <summary>
    /// 高速数据抓取参数
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct LocationLatchParam
    {
        /// <summary>
        /// CaptureAxisMask
        /// </summary>
        public int capAxMask;
        /// <summary>
        /// TriggerIO
        /// </summary>
        public int trigIndex;
        /// <summary>
        /// TriggerLevel
        /// </summary>
        public int trigLev;
        /// <summary>
        /// SignalFilter
        /// 滤波器
        /// </summary>
        public int filter;
        /// <summary>
        /// The trailing data fields only pad the layout to the native struct. Removing or
        /// reordering them shifts every later offset.
        /// </summary>
        public float data0;
        public float data1;
        public byte data2;
        public byte data3;
        public byte data4;
        public byte data5;
        public int data6;
    }
    /// <summary>
    /// 设备信息：名称、序列号、固件版本、IP
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct LEDeviceInfomation
    {
        public uint type;
        public uint port;
        /// <summary>
        /// A ByValArray member must hold exactly SizeConst elements when marshalled to native code,
        /// so each buffer here needs 32 bytes.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public byte[] name;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public byte[] SN;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public byte[] FMVersion;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public byte[] IP;
    }
    /// <summary>
    /// 标记数据拟合参数
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct MarkDataFitParam
    {
        /// <summary>
        /// 模式
        /// </summary>
        public int mode;
        /// <summary>
        /// 标记数据
        /// </summary>
        public float markData;

    }
    /// <summary>
    /// 最小值与最大值
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct MinimaxVal
    {
        /// <summary>
        /// Sequential layout fixes this field order to match the native struct. The index fields
        /// report the positions of the min and max values.
        /// </summary>
        public Double minVal;
        public Double maxVal;
        public Int32 minIdx;
        public Int32 maxIdx;
    }
    /// <summary>
    /// Modbus通讯TCP参数
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct ModbusTcpParam
    {
        /// <summary>
        /// 模块使能
        /// </summary>
        public uint enable;
        /// <summary>
        /// IP地址
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
        public byte[] ipAddress;
        /// <summary>
        /// This field sits after the fixed 64-byte IP buffer, so changing that SizeConst moves it
        /// and every field after it.
        /// </summary>
        public uint port;
        public uint wrAddress;
        /// <summary>
        /// 数据1
        /// </summary>
        public uint data01;
        /// <summary>
        /// 数据2
        /// </summary>
        public uint data02;
        /// <summary>
        /// 数据3
        /// </summary>
        public uint data03;
        /// <summary>
        /// 数据4
        /// </summary>
        public uint data04;
    }
    /// <summary>
    /// 折射率参数
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct RefractiveParam
    {
        /// <summary>
        /// These fields are read in order as nd, nF, nC and vd. Do not reorder them, because native
        /// code reads by offset.
        /// </summary>
        public float nd;
        public float nF;
        public float nC;
        /// <summary>
        /// 阿贝数
        /// </summary>
        public float vd;
        public float data0;
        public float data1;
    }
    /// <summary>
    /// 折射率标定参数
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct RefractiveParamSimpli
    {
        /// <summary>
        /// This has the same first four fields as RefractiveParam but without the two trailing
        /// floats, so the two structs are not interchangeable.
        /// </summary>
        public float nd;
        public float nF;
        public float nC;
        public float vd;
    }
    /// <summary>
    /// TK峰值数据，顶面与底面
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct TKPeakIdx
    {
        /// <summary>
        /// 顶面序号
        /// </summary>
        public byte top;
        /// <summary>
        /// 底面序号
        /// </summary>
        public byte bottom;
        /// <summary>
        /// 峰值序号
        /// </summary>
        public byte idx;

        /// <summary>
        /// The fourth byte pads the struct to 4 bytes.
        /// </summary>
        public byte data1;
    }
    /// <summary>
    /// 厚度标定参数
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct ThicknessCalibration
    {
        /// <summary>
        /// 厚度标准块 通道索引 [1~256]
        /// </summary>
        public uint chIdx01;
        /// <summary>
        /// 指标 通道索引 [1~256]
        /// </summary>
        public uint chIdx02;
        /// <summary>
        /// 厚度标准块 参考厚度(1.8)
        /// </summary>
        public float caliDTkVal;
        /// <summary>
        /// 指标 参考厚度(0.750)
        /// </summary>
        public float caliDT01Val;
        /// <summary>
        /// 下板 参考厚度(0.750)
        /// </summary>
        public float caliDT02Val;
    }
    /// <summary>
    /// 厚度峰值设定
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct ThicknessPeakParam
    {
        /// <summary>
        /// 顶面 厚度测量 峰值计算方法
        /// </summary>
        public byte top;
        /// <summary>
        /// 底面 厚度测量 峰值计算方法
        /// </summary>
        public byte bottom;
        /// <summary>
        /// 顶面 曝光模式
        /// </summary>
        public byte topCaptureMode;
        /// <summary>
        /// 底面 曝光模式
        /// </summary>
        public byte bottomCaptureMode;
    }
}
