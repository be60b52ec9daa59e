/*
 * Encodes a horizontal text alignment as one byte: left is 1, centre 2 and right 3. Any other
 * alignment, including the top and bottom rows, throws.
 */
using System;
using System.Drawing;
namespace SELTEZA.Serialization
{
    static class Serializer
    {
        public static Byte Serialize(ContentAlignment value)
        {
            switch (value)
            {
                case ContentAlignment.MiddleLeft: return 1;
                case ContentAlignment.MiddleCenter: return 2;
                case ContentAlignment.MiddleRight: return 3;
                default: throw new Exception("Serialization error - Align");
            }
        }
    }
}
