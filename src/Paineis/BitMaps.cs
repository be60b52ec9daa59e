namespace SELTEZA.Paineis
{
    /// <summary>
    /// The pixel maps of one page as PainelBuilder.getBitmaps merges them: the static dots, the
    /// hybrid sign's RGB number field and the one scrolling layer with its area (XCR, YCR, WCR,
    /// HCR), full width and direction.
    /// </summary>
    public class BitMaps
    {
        public int[,] Estatico;
        public ushort[,] RGB;
        public int[,] Rotativo;
        public int XCR;
        public int YCR;
        public int WCR;
        public int FullWCR;
        public int HCR;
        public bool RTL;
    }
}
