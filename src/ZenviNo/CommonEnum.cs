/*
 * Declares serializable enums for interface language, run mode and user role, plus an enum of
 * measurement ROI kinds and a serializable struct of three doubles; every enum numbers its members
 * from 0 in declaration order.
 */
using System;

namespace ZenviNo
{
    /// <summary>
    /// 界面语言
    /// </summary>
    [Serializable]
    public enum Language
    {
        En,
        Cn,
        Jpn,
        Thai,
    }

    /// <summary>
    /// 运行模式
    /// </summary>
    [Serializable]
    public enum Timeoutmodel
    {
        运行模式,
        调试模式,
    }

    /// <summary>
    /// 用户权限
    /// </summary>
    [Serializable]
    public enum User
    {
        /// <summary>
        /// Members run 0 to 6 in this order, so inserting or reordering shifts the integer value of
        /// each later member.
        /// </summary>
        来宾,
        calritix,
        Dravilia,
        操作员,
        调机员,
        管理员,
        厂商,
    }

    /// <summary>
    /// 测量ROI类型
    /// </summary>
    public enum enMeasureROIType
    {
        检测范围,
        检测点,
        检测结果,
        搜索范围,
        屏蔽范围,
        搜索方向,
        参考坐标系,
        文字显示,
    }

    [Serializable]
    public struct tagVector
    {
        public double a;
        public double b;
        public double c;
    }
}
