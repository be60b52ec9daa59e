/*
 * Holds one bitmap glyph as a flat array of on/off dots together with its width and height; the
 * constructor copies the given bits into an array of width times height elements.
 */
using System;
using System.Collections.Generic;
using System.Collections;

namespace SELTEZA.Fontes
{
    public class bmpChar
    {
        private Boolean[] _dots;
        private int _width;
        private int _height;
        public Boolean[] Dots
        {
            get
            {
                return _dots;
            }
        }
        public int Width
        {
            get
            {
                return _width;
            }
        }
        public int Height
        {
            get
            {
                return _height;
            }
        }
        public bmpChar(int width,int height,BitArray bits)
        {
            this._height = height;
            this._width = width;
            this._dots = new Boolean[height * width];
            // The BitArray must not hold more than width*height bits, or CopyTo throws; if it
            // holds fewer, the remaining dots stay false.
            bits.CopyTo(this._dots, 0);
        }
    }
}
