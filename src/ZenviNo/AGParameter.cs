/*
 * Holds numeric limits, mostly Min/Max pairs, and one flag as public fields with default values,
 * and has no logic of its own.
 */
using System;

namespace ZenviNo
{
    #region AG参数

    /// <summary>
    /// Serializable lets the runtime's serializers store every field; a formatter that skips
    /// constructors takes values from the stream, not these initializers.
    /// </summary>
    [Serializable]
    public class AGParameter
    {
        public double LMinArea = 0;
        public double LMaxArea = 0;
        public double LMinAreaB = 0;
        public double LMaxAreaB = 0;
        public double LMinAreaT = 0;
        public double LMaxAreaT = 0;
        public double LL = 15;
        public double LLTol = 2;
        public double LW = 15;
        public double LWTol = 2;
        public double LOutArea = 5;

        public double MinArea = 0;
        public double MaxArea = 50;

        public double MinAreaM = 0;
        public double MaxAreaM = 50;

        public double MinAreaT = 0;
        public double MaxAreaT = 50;

        public double MinAreaB = 0;
        public double MaxAreaB = 50;

        public double OutArea = 5;

        public double MinHeightTop = 0;
        public double MaxHeightTop = 10;

        public double MinHeightB = 0;
        public double MaxHeightB = 10;

        /// <summary>
        /// Both width bounds default to 0, like the L-prefixed area pairs above.
        /// </summary>
        public double MinWidth = 0;
        public double MaxWidth = 0;

        public bool bUnShowArea = false;
    }

    #endregion
}
