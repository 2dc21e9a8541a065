namespace CCWin.SkinControl
{
    /// <summary>
    /// Maps the positions a scroll bar's thumb can take (points) onto its values and back. With
    /// more points than values each value owns a run of points; with fewer, each point stands for
    /// the value it is nearest to in proportion, the first point for the first value and the last
    /// point for the last.
    /// </summary>
    public class CutePointAndValuePresenter
    {
        public int PointCount { get; private set; }

        public int ValueCount { get; private set; }

        public void SetPointAndValueCount(int pointCount, int valueCount)
        {
            PointCount = pointCount < 1 ? 1 : pointCount;
            ValueCount = valueCount < 1 ? 1 : valueCount;
        }

        /// <summary>The first and last point index that show valueIndex.</summary>
        public void GetPointIndexFromValueIndex(int valueIndex, out int startPoint, out int endPoint)
        {
            valueIndex = Clamp(valueIndex, ValueCount);
            if (PointCount >= ValueCount)
            {
                startPoint = (int)((long)valueIndex * PointCount / ValueCount);
                endPoint = (int)((long)(valueIndex + 1) * PointCount / ValueCount) - 1;
            }
            else
            {
                startPoint = endPoint = ValueCount == 1 ? 0 : (int)((long)valueIndex * (PointCount - 1) / (ValueCount - 1));
            }
        }

        /// <summary>The value index that pointIndex shows.</summary>
        public void GetExactValueIndexFromPointIndex(int pointIndex, out int valueIndex)
        {
            pointIndex = Clamp(pointIndex, PointCount);
            if (PointCount >= ValueCount)
            {
                valueIndex = (int)((long)pointIndex * ValueCount / PointCount);
            }
            else
            {
                valueIndex = PointCount == 1 ? 0 : (int)(((long)pointIndex * (ValueCount - 1) + (PointCount - 1) / 2) / (PointCount - 1));
            }
        }

        private static int Clamp(int index, int count)
        {
            return index < 0 ? 0 : (index >= count ? count - 1 : index);
        }
    }
}
