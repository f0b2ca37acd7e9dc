// Stand-in for UnityEngine (not the real engine): Rect.
using System.Globalization;

namespace UnityEngine
{
    public struct Rect
    {
        public float x;
        public float y;
        public float width;
        public float height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }

        public bool Contains(Vector2 point)
        {
            return Inside(point.x, point.y);
        }

        public bool Contains(Vector3 point)
        {
            return Inside(point.x, point.y);
        }

        /// <summary>
        /// A negative width or height is flipped here, so both Contains overloads accept such a
        /// rect; Unity's Contains without allowInverse does not flip, and there such a rect holds
        /// no point.
        /// </summary>
        bool Inside(float px, float py)
        {
            float xMin = width < 0 ? x + width : x, xMax = width < 0 ? x : x + width;
            float yMin = height < 0 ? y + height : y, yMax = height < 0 ? y : y + height;
            return px >= xMin && px < xMax && py >= yMin && py < yMax;
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "(x:{0:F2}, y:{1:F2}, width:{2:F2}, height:{3:F2})", x, y, width, height);
        }
    }
}
