/*
 * Describes one element of a message as a bitmap with offsets, size and selection flags, plus a
 * font, a colour and Start/End values. Text and ImageKey exclude each other: setting either one
 * clears the other, and isImage reports whether an image key is set.
 */
using System.Collections.Generic;
using System.Drawing;
namespace SELTEZA.Paineis
{
    public class BMPdata
    {
        public Bitmap bmp;
        public int OffsetX;
        public int OffsetY;
        public bool IsImage;
        public int Width;
        public int Height;
        public bool Selected;
        public BMPdata(Bitmap b, int offsetx, int offsety, int width, int height,bool isimage,bool selected)
        {
            bmp = b;
            OffsetX = offsetx;
            OffsetY = offsety;
            Width = width;
            Height = height;
            IsImage = isimage;
            Selected = selected;
        }
    }
    public class MsgObject
    {
        public BMPdata BMPdata;
        public Font font;
        public int Start;
        public int End;
        public Offset Offset { get { return _Offset; } set { _Offset = value; } }
        private string _Text;
        /// <summary>
        /// Assigning Text clears ImageKey, so isImage becomes false.
        /// </summary>
        public string Text { get { return _Text; } set { _Text = value; _ImageKey = null; } }
        private string _ImageKey;
        /// <summary>
        /// Assigning ImageKey clears Text, so a non-null key makes isImage true.
        /// </summary>
        public string ImageKey { get { return _ImageKey; } set { _ImageKey = value; _Text = null; } }
        private bool _isSelected=false;
        public bool IsSelected { get { return _isSelected; } set{ _isSelected=value;} }

        /// <summary>
        /// Created up front, so a new object's Offset is never null.
        /// </summary>
        private Offset _Offset = new Offset();
        public Color corT = Color.White;
        private List<Color> _colors = new List<Color>();
        public MsgObject()
        {
            
        }
        /// <summary>
        /// Depends only on ImageKey, independently of BMPdata.IsImage.
        /// </summary>
        public bool isImage
        {
            get
            {
                return _ImageKey != null;
            }
        }
    }
}
