using System;

namespace ZenviNo
{
    public enum Ctheadmodel
    {
        /// <summary>
        /// Enum members are stored by position, so new models should be appended at the end.
        /// </summary>
        none,
        shapemodel,
        /// <summary>
        /// //环视
        /// </summary>
        cycle,
        /// <summary>
        /// //异形
        /// </summary>
        robot,
        /// <summary>
        /// //多段
        /// </summary>
        shapemodels,
        /// <summary>
        /// //直线夹角
        /// </summary>
        lineangle,
    }

    [Serializable]
    public enum openProject
    {
        /// <summary>
        /// none is 0, which is also the value of an unset field.
        /// </summary>
        none,
        open,
    }
}
