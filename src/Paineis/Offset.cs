namespace SELTEZA.Paineis
{
    /// <summary>
    /// A position shift in LED columns (X) and rows (Y); a reference type, so the layers that hold
    /// one change it in place.
    /// </summary>
    public class Offset
    {
        public int X;
        public int Y;
        public Offset() { }
        public Offset(int x, int y)
        {
            X = x;
            Y = y;
        }
    }
}
