/*
 * Serializable rotation choice of four members; None is 0, 旋转180度 is 3.
 */
using System;

namespace ZenviNo
{
    [Serializable]
    public enum IMG_Rotate
    {
        None,
        顺时针90度,
        逆时针90度,
        旋转180度
    }

}
