/*
 * Builds 32-bit address words from fixed bit fields. Bit 31 marks a set, bit 28 marks a command,
 * bits 24 and up select the parameter group, and the low bits hold the offset within that group.
 * The G_, S_ and C_ helpers add these bases to an offset. The CM_ static fields call them when the
 * class is initialized, giving specific parameters their names. A get address carries no extra
 * flag, since GET_BASE_ADDR is 0.
 */
namespace VeldeTor
{
    internal class LEParamDefine
    {
        /// <summary>
        /// for example: uint a = 0x20 << 24
        /// </summary>
        public const uint GET_BASE_ADDR = 0x0 << 28;
        /// <summary>
        /// The u suffix is required here. As an int, 1 &lt;&lt; 31 is negative, and a negative
        /// constant cannot initialize a const uint. The value is 0x80000000.
        /// </summary>
        public const uint SET_BASE_ADDR = 0x1u << 31;
        /// <summary>
        /// The value is 0x10000000. This bit is used only by C_MEASURE_COM and C_USER_COM.
        /// </summary>
        public const uint CMD_BASE_ADDR = 0x1 << 28;

        /// <summary>
        /// The value is 0x01000000. The normal and encoder blocks sit 0x100 and 0x200 above it, so
        /// a factory offset of 0x100 or more produces the same addresses as those blocks.
        /// </summary>
        public const uint DEVICE_FACTORY_BASE_ADDR = 0x01 << 24;
        public const uint DEVICE_NORMAL_BASE_ADDR = DEVICE_FACTORY_BASE_ADDR + 0x100;               // 泛光设备基址，出厂
        public const uint DEVICE_ENCODER_BASE_ADDR = DEVICE_FACTORY_BASE_ADDR + 0x200;              // 编码器基址

        /// <summary>
        /// The value is 0x02000000, with calibration at 0x02000200. A channel offset of 0x200 or
        /// more therefore lands in the calibration range.
        /// </summary>
        public const uint CHANNEL_PARM_BASE_ADDR = 0x02 << 24;                                      // 参数通道基址
        public const uint CHANNEL_CALI_BASE_ADDR = CHANNEL_PARM_BASE_ADDR + 0x200;                  // 标定参数基址

        /// <summary>
        /// The measure base is 0x03000000 and the user base is 0x04000000. Both are combined with
        /// CMD_BASE_ADDR rather than with SET_BASE_ADDR.
        /// </summary>
        public const uint MEASURE_BASE_ADDR = 0x03 << 24;             // 测量命令基址
        public const uint USER_BASE_ADDR = 0x04 << 24;                                              // 用户参数基址

        /// <summary>
        /// 出厂参数操作宏：获取设备工厂参数
        /// </summary>
        public static uint G_DEVICE_FACTORY(uint x) { return (LEParamDefine.DEVICE_FACTORY_BASE_ADDR + x); }
        /// <summary>
        /// 出厂参数操作宏：设设备工厂参数
        /// </summary>
        public static uint S_DEVICE_FACTORY(uint x) { return (LEParamDefine.SET_BASE_ADDR + LEParamDefine.DEVICE_FACTORY_BASE_ADDR + x); }
        /// <summary>
        /// 泛光参数操作宏：获取泛光设备参数
        /// </summary>
        public static uint G_DEVICE_NORMAL(uint x) { return (LEParamDefine.DEVICE_NORMAL_BASE_ADDR + x); }
        /// <summary>
        /// 泛光参数操作宏：设泛光设备参数
        /// </summary>
        public static uint S_DEVICE_NORMAL(uint x) { return (LEParamDefine.SET_BASE_ADDR + LEParamDefine.DEVICE_NORMAL_BASE_ADDR + x); }
        /// <summary>
        /// 出厂参数操作宏：获取编码器参数
        /// </summary>
        public static uint G_DEVICE_ENCODER(uint x) { return (LEParamDefine.DEVICE_ENCODER_BASE_ADDR + x); }
        /// <summary>
        /// 出厂参数操作宏：设编码器参数
        /// </summary>
        public static uint S_DEVICE_ENCODER(uint x) { return (LEParamDefine.SET_BASE_ADDR + LEParamDefine.DEVICE_ENCODER_BASE_ADDR + x); }
        /// <summary>
        /// 通道参数操作宏：获取通道参数
        /// </summary>
        public static uint G_CH_PARAM(uint x) { return (LEParamDefine.CHANNEL_PARM_BASE_ADDR + x); }
        /// <summary>
        /// 通道参数操作宏：设通道参数命令
        /// </summary>
        public static uint S_CH_PARAM(uint x) { return (LEParamDefine.SET_BASE_ADDR + LEParamDefine.CHANNEL_PARM_BASE_ADDR + x); }
        /// <summary>
        /// 通道参数操作宏：获取标定参数
        /// </summary>
        public static uint G_CH_CALI(uint x) { return (LEParamDefine.CHANNEL_CALI_BASE_ADDR + x); }
        /// <summary>
        /// 通道参数操作宏：设标定参数
        /// </summary>
        public static uint S_CH_CALI(uint x) { return (LEParamDefine.SET_BASE_ADDR + LEParamDefine.CHANNEL_CALI_BASE_ADDR + x); }
        /// <summary>
        /// 操作宏：获取测量命令
        /// </summary>
        public static uint C_MEASURE_COM(uint x) { return (LEParamDefine.CMD_BASE_ADDR + LEParamDefine.MEASURE_BASE_ADDR + x); }
        /// <summary>
        /// 操作宏：获取用户参数
        /// </summary>
        public static uint C_USER_COM(uint x) { return (LEParamDefine.CMD_BASE_ADDR + LEParamDefine.USER_BASE_ADDR + x); }

        /// <summary>
        /// 泛光设备参数
        /// </summary>
        public static uint CM_UI_DCN_EIP_EN = G_DEVICE_NORMAL(0x17);            // 获取Ethernet/IP使能
        /// <summary>
        /// These fields are static but not const, because their values come from method calls. For
        /// example, G_DEVICE_NORMAL(0x18) gives 0x01000100 + 0x18 = 0x01000118.
        /// </summary>
        public static uint CM_UI_DCN_MODULE_EN = G_DEVICE_NORMAL(0x18);         // 获取模块使用模式
        public static uint CM_US_DCN_MODBUS_ADDR_TABLE = G_DEVICE_NORMAL(0x19);         // 获取端口1地址索引表
        public static uint CM_C_DCN_DEVICE_IP = G_DEVICE_NORMAL(0x1A);         // 获取设备ip地址
        public static uint CM_US_DCN_DHCP_EN = G_DEVICE_NORMAL(0x1B);         // 获取DHCP使能
        public static uint CM_UI_THICK_CALIBRATION = G_DEVICE_NORMAL(0x1C);         // 获取厚度标定结果
        public static uint CM_UI_DAC_OUT_MODE = G_DEVICE_NORMAL(0x1D);         // 获取模拟输出模式: 不使能，厚度输出，距离输出
        public static uint CM_D_VOTAGE_SCALE = G_DEVICE_NORMAL(0x1E);         // 电压测量量程
        public static uint CM_D_DCN_ANALOG_THICK_RANGE = G_DEVICE_NORMAL(0x20);         // 获取各探头厚度输出量程，单位um
        public static uint CM_UI_FILTER_CNT = G_DEVICE_NORMAL(0x1F);         // 获取滤波次数
        /// <summary>
        /// 通道参数
        /// </summary>
        public static uint CM_US_CHN_INTENSITY_THD = G_CH_PARAM(0x06);          // 获取光强阈值百分比
        /// <summary>
        /// G_CH_PARAM(0x0c) gives 0x02000000 + 0x0c = 0x0200000C. The matching set address would be
        /// 0x8200000C.
        /// </summary>
        public static uint CM_D_CHN_ANALOG_V_RANGE = G_CH_PARAM(0x0c);          // 获取通道模拟输出电压量程
        public static uint CM_UI_CHN_NUM_SINGTHKNESS = G_CH_PARAM(0x16);        // 获取厚度信号数量：1为单峰，2为双峰
        public static uint CM_D_CHN_DISTANCE_OFFSET = G_CH_PARAM(0x28);         // 获取距离输出偏移
        public static uint CM_I_CHN_DISTANCE_BASE = G_CH_PARAM(0x29);           // 获取距离输出基准
        /// <summary>
        /// 命令参数
        /// </summary>
        public static uint CM_CMD_US_OUTPUT_GPIO = C_MEASURE_COM(0x1A);    // 板卡输出IO，左起第一个开关量，左起第二个开关量，左起第三个开关量，左起第四个开关量，光隔1，光隔2，光隔3，光隔4，光隔5，光隔6
        public static uint CM_CMD_US_INPUT_GPIO = C_MEASURE_COM(0x1C);    // 板卡输入IO，左起第一个开关量，左起第二个开关量，左起第三个开关量，左起第四个开关量，光隔1，光隔2，光隔3，光隔4，光隔5，光隔6
        public static uint CM_CMD_DISTANCE_ZERO = C_MEASURE_COM(0x1E);    // 距离清零
        public static uint CM_CMD_THICKNESS_MEASUREMENT = C_MEASURE_COM(0x1F);    // 厚度测量
    }
}
