/*
 * Extension method that converts an AdOrientation to an integer code: Vertical gives 1 and
 * Horizontal gives 2.
 */
namespace ByteDance.Union
{
    using System;

    internal static class AdOrientationAndroid
    {
        public static int ToAndroid(this AdOrientation orientation)
        {
            switch (orientation)
            {
                case AdOrientation.Vertical:
                    return 1;
                case AdOrientation.Horizontal:
                    return 2;
                // Any other value, such as an integer cast to AdOrientation, throws
                // NotSupportedException.
                default:
                    throw new NotSupportedException(string.Format("Unknown AdOrientation:{0}", orientation));
            }
        }
    }
}
