/*
 * Lays out one page of a sign as a list of Layer objects and merges such layers into the pixel
 * grids that BitMaps holds. ProcessPagina puts the page's numeric field (Num) against the left or
 * right edge and stacks up to three messages in the remaining columns. In auto mode it first calls
 * PreFormatarAuto to shrink every field until it fits, then calls FormatarAuto to grow the fields
 * into equal height shares; in classic mode it keeps the sizes the messages already have. The
 * methods set limits such as MaxWidth, MaxHeight and Tamanho on the shared Pagina and Mensagem
 * objects and then read bmp sizes, so the order of these assignments decides the measured sizes.
 * getBitmaps then merges the layers into a static grid, an RGB grid 32 columns wide and at most
 * one rotating region.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using SELTEZA.Paineis;
using System.Drawing.Text;

namespace SELTEZA.Paineis
{
    public static class PainelBuilder
    {
        /// <summary>
        /// Returns the number layer first, if Num has any MsgObjects, then the message layers from
        /// top to bottom. As a side effect it writes the page's SerializedSize.
        /// </summary>
        public static List<Layer> ProcessPagina(ConfigPainel config, Pagina p)
        {
            List<Layer> comp = new List<Layer>();
            // A null or empty page gives an empty list and leaves SerializedSize as it is.
            if (p == null || p.Count == 0)
                return comp;

            if (p.ModoAuto)
            {
                PreFormatarAuto(config, ref p);
                Mensagem num = p.Num;
                int nmg = p.NumMsgs;
                int c;
                int width = 0;
                int wNum = 0;
                int wTxt = 0;
                if (num.MsgObjects.Count > 0)
                {
                    // The number may take at most a third of the columns and must leave
                    // larguraMinimaMsgs plus a one-column gap for the messages. For example, with
                    // 96 columns and larguraMinimaMsgs of 60, the limit is Math.Min(35, 32) = 32.
                    int maxTamTxt = Math.Min(config.Colunas - p.larguraMinimaMsgs - 1, config.Colunas / 3);
                    num.MaxWidth = maxTamTxt;
                    num.MaxHeight = config.Linhas;
                    wNum = num.bmp.Width;
                    // A left-aligned number starts at column 0 and the text starts one column
                    // after it. Otherwise the number sits flush right at Colunas - wNum and the
                    // text starts at column 0.
                    if (num.Align == ContentAlignment.MiddleLeft)
                    {
                        c = 0;
                        wTxt = wNum + 1;
                    }
                    else
                    {
                        c = config.Colunas - wNum;
                        wTxt = 0;
                    }

                    // In hybrid mode the number slot is 32 columns wide, the same width as the RGB
                    // grid in getBitmaps. The number is measured on a copy with isRGB off, capped
                    // at 32 columns and centred in the slot. For example, a number 20 columns wide
                    // and left-aligned gets c = 0 + (32 - 20) / 2 = 6.
                    if (config.Hibrido)
                    {
                        num.MaxWidth = 32;
                        Mensagem p2 = (Mensagem)(num.Clone());
                        p2.isRGB = false;
                        wNum = p2.bmp.Width;
                        if (wNum > num.MaxWidth) wNum = num.MaxWidth;
                        c += (num.Align == ContentAlignment.MiddleLeft ? (num.MaxWidth - wNum) / 2 : -((num.MaxWidth - wNum) / 2));
                        comp.Add(new Layer(c, 0, wNum, config.Linhas, p.corT, p.corF, num, config.Linhas, config.Colunas, true));
                        // After the layer is added, the full 32-column slot plus a gap is reserved
                        // for the number. Here the text always starts at column 33, whatever the
                        // alignment.
                        wNum = num.MaxWidth;
                        wTxt = wNum + 1;
                    }
                    else
                    {
                        comp.Add(new Layer(c, 0, wNum, config.Linhas, p.corT, p.corF, num, config.Linhas, config.Colunas, false));
                    }
                }

                // This is the width left for the messages, with one blank column between them and
                // the number. For example, 96 columns minus a 32-column number minus 1 leaves 63;
                // with no number the messages get all columns.
                width = wNum > 0 ? (config.Colunas - wNum - 1) : config.Colunas;

                for (int j = 0; j < nmg; j++)
                {
                    p[j].MaxWidth = width;
                    // Each message gets an equal share of the rows after one separator row between
                    // each pair of messages, using integer division. With 16 rows this gives 15 /
                    // 2 = 7 rows for two messages and 14 / 3 = 4 rows for three.
                    p[j].MaxHeight = (config.Linhas - nmg + 1) / nmg;
                }
                // FormatarAuto sets the same height shares again and maximises the fields. The
                // bitmap list it returns is not used here.
                FormatarAuto(config.Colunas, config.Linhas, ref p);

                int h1, h2, h3;
                // The switch has no default, so a message count outside 1 to 3 adds no message
                // layers. Only the number layer, if there is one, is returned.
                switch (nmg)
                {
                    case 1:
                        comp.Add(new Layer(wTxt, 0, width, config.Linhas, p.corT, p.corF, p[0], config.Linhas, config.Colunas, false));
                        break;
                    case 2:
                        h1 = p[0].bmp.Height;
                        h2 = p[1].bmp.Height;
                        comp.Add(new Layer(wTxt, 0, width, h1, p.corT, p.corF, p[0], config.Linhas, config.Colunas, false));
                        // The second message is anchored to the bottom edge. For example, with 16
                        // rows and h2 = 7 it starts at row 9.
                        comp.Add(new Layer(wTxt, config.Linhas - h2, width, h2, p.corT, p.corF, p[1], config.Linhas, config.Colunas, false));
                        break;
                    case 3:
                        h1 = p[0].bmp.Height;
                        h2 = p[1].bmp.Height;
                        h3 = p[2].bmp.Height;
                        comp.Add(new Layer(wTxt, 0, width, h1, p.corT, p.corF, p[0], config.Linhas, config.Colunas, false));
                        // The middle message is clipped so it cannot reach below the top of the
                        // third message. It is then centred in the gap between the first and third
                        // messages. With 16 rows and h1 = h2 = h3 = 4, y2 = (4 + 16 - 4 - 4) / 2 =
                        // 6, so it fills rows 6 to 9 between rows 4 and 12.
                        if (h2 > config.Linhas - h3) h2 = config.Linhas - h3;
                        int y2 = (((h1 + config.Linhas - h3 - h2)) / 2);
                        comp.Add(new Layer(wTxt, y2, width, h2, p.corT, p.corF, p[1], config.Linhas, config.Colunas, false));
                        comp.Add(new Layer(wTxt, config.Linhas - h3, width, h3, p.corT, p.corF, p[2], config.Linhas, config.Colunas, false));
                        break;
                }
            }
            else //estilo clássico
            {
                // Classic style uses the messages' own sizes and alignment without running
                // PreFormatarAuto. Only the number's isRGB flag is forced.
                Mensagem num = p.Num;
                int nmg = p.NumMsgs;
                int c;
                int width = 0;
                int wNum = 0;
                int wTxt = 0;
                // isRGB is set before the number's bitmap width is read below, so the measured
                // width follows the hybrid setting.
                p.Num.isRGB = config.Hibrido;
                if (num.MsgObjects.Count > 0)
                {
                    int maxTamTxt = Math.Min(config.Colunas - p.larguraMinimaMsgs - 1, config.Colunas / 3);
                    num.MaxWidth = maxTamTxt;
                    num.MaxHeight = config.Linhas;
                    wNum = num.bmp.Width;
                    if (num.Align == ContentAlignment.MiddleLeft)
                    {
                        c = 0;
                        wTxt = wNum + 1;
                    }
                    else
                    {
                        c = config.Colunas - wNum;
                        wTxt = 0;
                    }

                    if (config.Hibrido)
                    {
                        num.MaxWidth = 32;
                        Mensagem p2 = (Mensagem)(num.Clone());
                        p2.isRGB = false;
                        wNum = p2.bmp.Width;
                        if (wNum > num.MaxWidth) wNum = num.MaxWidth;
                        c += (num.Align == ContentAlignment.MiddleLeft ? (num.MaxWidth - wNum) / 2 : -((num.MaxWidth - wNum) / 2));
                        comp.Add(new Layer(c, 0, wNum, config.Linhas, p.corT, p.corF, num, config.Linhas, config.Colunas, true));
                        wNum = num.MaxWidth;
                        // Unlike auto mode, the text start here follows the number's alignment. A
                        // right-aligned number leaves the text starting at column 0.
                        wTxt = num.Align == ContentAlignment.MiddleLeft ? wNum + 1 : 0;
                    }
                    else
                    {
                        comp.Add(new Layer(c, 0, wNum, config.Linhas, p.corT, p.corF, num, config.Linhas, config.Colunas, false));
                    }
                }
                int h1, h2, h3;
                width = wNum > 0 ? (config.Colunas - wNum - 1) : config.Colunas;
                int availWidth;
                switch (nmg)
                {
                    case 1:
                        h1 = p[0].bmp.Height;
                        availWidth = width;
                        p[0].MaxWidth = availWidth;
                        p[0].MaxHeight = config.Linhas;
                        comp.Add(new Layer(wTxt, 0, availWidth, config.Linhas, p.corT, p.corF, p[0], config.Linhas, config.Colunas, false));
                        break;
                    case 2:
                        h1 = p[0].bmp.Height;
                        h2 = p[1].bmp.Height;
                        // rem is the number of rows left after both messages and one separator
                        // row. Each message may grow by all of it. For example, with 16 rows and
                        // h1 = h2 = 5, rem = 5 and each MaxHeight becomes 10. The layers still use
                        // h1 and h2 as they were read before these limits were set.
                        int rem = config.Linhas - h1 - h2 - 1;
                        availWidth = width;
                        p[0].MaxWidth = availWidth;
                        p[0].MaxHeight = h1 + rem;
                        p[1].MaxWidth = availWidth;
                        p[1].MaxHeight = h2 + rem;
                        comp.Add(new Layer(wTxt, 0, availWidth, h1, p.corT, p.corF, p[0], config.Linhas, config.Colunas, false));
                        comp.Add(new Layer(wTxt, config.Linhas - h2, availWidth, h2, p.corT, p.corF, p[1], config.Linhas, config.Colunas, false));
                        break;
                    case 3:
                        h1 = p[0].bmp.Height;
                        h2 = p[1].bmp.Height;
                        h3 = p[2].bmp.Height;
                        // With three messages, two separator rows are kept free. For example, 16 -
                        // 4 - 4 - 4 - 2 = 2 spare rows.
                        rem = config.Linhas - h1 - h2 - h3 - 2;
                        availWidth = width;
                        p[0].MaxWidth = availWidth;
                        p[0].MaxHeight = h1 + rem;
                        p[1].MaxWidth = availWidth;
                        p[1].MaxHeight = h2 + rem;
                        p[2].MaxWidth = availWidth;
                        p[2].MaxHeight = h3 + rem;
                        comp.Add(new Layer(wTxt, 0, availWidth, h1, p.corT, p.corF, p[0], config.Linhas, config.Colunas, false));
                        if (h2 > config.Linhas - h3) h2 = config.Linhas - h3;
                        int y2 = (((h1 + config.Linhas - h3 - h2)) / 2);
                        comp.Add(new Layer(wTxt, y2, availWidth, h2, p.corT, p.corF, p[1], config.Linhas, config.Colunas, false));
                        comp.Add(new Layer(wTxt, config.Linhas - h3, availWidth, h3, p.corT, p.corF, p[2], config.Linhas, config.Colunas, false));
                        break;
                }
            }

            // The page is serialized only to measure it. The byte list is thrown away and only its
            // length is kept.
            p.SerializedSize = p.Serialize(comp, config).Count;

            return comp;
        }

        /// <summary>
        /// Builds a static grid of Colunas by Linhas, indexed [column, row], and an RGB grid 32
        /// columns wide. Layers are drawn in list order, and a later layer's nonzero pixels
        /// overwrite earlier ones. Zero pixels are skipped, so earlier content shows through them.
        /// </summary>
        public static BitMaps getBitmaps(ConfigPainel config, List<Layer> PaineisV, bool modoImpressao)
        {
            int Linhas = config.Linhas;
            int Colunas = config.Colunas;
            BitMaps BMs = new BitMaps();
            BMs.Estatico = new Int32[Colunas, Linhas];
            BMs.RGB = new UInt16[32, Linhas];

            for (int i = 0; i < PaineisV.Count; i++)
            {
                // A rotating layer is not drawn. Its whole map and area are handed over for the
                // caller to animate. If several layers rotate, the last one wins. In print mode
                // rotating layers are drawn like static ones.
                if (PaineisV[i].Rodar && !modoImpressao)
                {
                    BMs.Rotativo = PaineisV[i].Int32Map;
                    BMs.XCR = PaineisV[i].Area.Left;
                    BMs.YCR = PaineisV[i].Area.Top;
                    BMs.WCR = PaineisV[i].Area.Width;
                    // FullWCR is the full width of the rotating map, while WCR is only the visible
                    // width of its area.
                    BMs.FullWCR = PaineisV[i].Int32Map.GetLength(0);
                    BMs.HCR = PaineisV[i].Area.Height;
                    BMs.RTL = PaineisV[i].RTL;
                    continue;
                }

                if (config.Hibrido)//gerar bmp hibrido
                {
                    // Each loop stops at the end of the layer's area or at the panel edge,
                    // whichever comes first. The map-size check below leaves pixels untouched
                    // where the map is smaller than the area.
                    for (int x = 0; x < PaineisV[i].Area.Width && ((PaineisV[i].Area.Left + x) < Colunas); x++)
                    {
                        int xPos = PaineisV[i].Area.Left + x;
                        for (int y = 0; y < PaineisV[i].Area.Height && ((PaineisV[i].Area.Top + y) < Linhas); y++)
                        {
                            int yPos = PaineisV[i].Area.Top + y;
                            if ((x < PaineisV[i].Int32Map.GetLength(0)) && (y < PaineisV[i].Int32Map.GetLength(1)) && (PaineisV[i].Int32Map[x, y] != 0))
                            {
                                // This also drops pixels at negative positions, which occur when
                                // the area's Left or Top is negative.
                                if ((xPos >= 0) && (xPos < Colunas) && (yPos >= 0) && (yPos < Linhas))
                                {
                                    // In the first 32 columns the raw value goes into the static
                                    // grid. For RGB layers the value is also cast to ushort into
                                    // the RGB grid.
                                    if (xPos < 32)
                                    {
                                        BMs.Estatico[xPos, yPos] = PaineisV[i].Int32Map[x, y];
                                        if (PaineisV[i].IsRGB)
                                            BMs.RGB[xPos, yPos] = (ushort)PaineisV[i].Int32Map[x, y];
                                    }
                                    else
                                    {
                                        // From column 32 on, the hybrid path treats pixels as in
                                        // the non-hybrid path: negative values are kept and
                                        // positive values become -1.
                                        if ((xPos >= 32) && (PaineisV[i].Int32Map[x, y] < 0))
                                            BMs.Estatico[xPos, yPos] = PaineisV[i].Int32Map[x, y];
                                        else if ((xPos >= 32) && (PaineisV[i].Int32Map[x, y] > 0))
                                            BMs.Estatico[xPos, yPos] = -1;
                                    }
                                }
                            }
                        }
                    }
                }
                else
                    for (int x = 0; x < PaineisV[i].Area.Width && ((PaineisV[i].Area.Left + x) < Colunas); x++)
                    {
                        int xPos = PaineisV[i].Area.Left + x;
                        for (int y = 0; y < PaineisV[i].Area.Height && ((PaineisV[i].Area.Top + y) < Linhas); y++)
                        {
                            int yPos = PaineisV[i].Area.Top + y;
                            if ((x < PaineisV[i].Int32Map.GetLength(0)) && (y < PaineisV[i].Int32Map.GetLength(1)) && (PaineisV[i].Int32Map[x, y] != 0))
                            {
                                // Every positive pixel becomes -1, while negative values pass
                                // through unchanged.
                                if ((xPos >= 0) && (xPos < Colunas) && (yPos >= 0) && (yPos < Linhas))
                                    BMs.Estatico[xPos, yPos] = (PaineisV[i].Int32Map[x, y] > 0) ? -1 : PaineisV[i].Int32Map[x, y];
                            }
                        }
                    }
            }
            return BMs;
        }

        /// <summary>
        /// Resets the number and the messages to their minimum size, fixed alignment and no
        /// scrolling. It then shrinks them with EncolheCortandoTexto until their bitmaps fit. The
        /// number is sized first so that the message widths can be derived from it.
        /// </summary>
        public static void PreFormatarAuto(ConfigPainel cfg, ref Pagina p)
        {
            bool retry;
            int nmsgs = p.NumMsgs;
            if (p.Num.MsgObjects.Count > 0)
            {
                p.Num.allowScroll = false;
                p.Num.Scroll = false;
                p.Num.Align = ContentAlignment.MiddleLeft;
                p.Num.Spacing = 0;
                p.Num.Tamanho = p.Num.TamanhoMinimo;

                p.Num.MaxWidth = cfg.Hibrido ? 32 : cfg.Colunas / 3;
                p.Num.MaxHeight = cfg.Linhas;
                p.Num.isRGB = cfg.Hibrido;
                while (p.Num.bmp.Width > p.Num.MaxWidth || p.Num.bmp.Height > p.Num.MaxHeight)
                    p.Num.EncolheCortandoTexto();
                int maxTamTxt = 0;
                // Only messages before the last one are measured, because the last message is the
                // one allowed to scroll (see below). A message as wide as the panel or wider is
                // ignored, so it does not squeeze the number to nothing.
                for (int i = 0; i < nmsgs - 1; i++)
                {
                    int w = p[i].bmp.Width;
                    if (w > maxTamTxt && w < cfg.Colunas)
                        maxTamTxt = w;
                }
                // The number gets the columns left after the widest message and a gap, capped at
                // 32 in hybrid mode or at a third of the columns otherwise. For example, with 96
                // columns and a widest message of 70, it gets 25.
                int showTamNum = cfg.Colunas - maxTamTxt - 1;
                if (showTamNum > (cfg.Hibrido ? 32 : cfg.Colunas / 3)) showTamNum = (cfg.Hibrido ? 32 : cfg.Colunas / 3);
                p.Num.MaxHeight = cfg.Linhas;
                p.Num.MaxWidth = showTamNum;
                p.MaximizaCampoNumerico();

                // The message width limit uses the number's bitmap width after
                // MaximizaCampoNumerico has run.
                for (int i = 0; i < nmsgs; i++)
                    p[i].MaxWidth = cfg.Colunas - p.Num.bmp.Width - 1;

            }
            else
                for (int i = 0; i < nmsgs; i++)
                    p[i].MaxWidth = cfg.Colunas;

            // Each pass resets every message to its minimum size and shrinks again. Passes repeat
            // as long as any EncolheCortandoTexto call in the previous pass returned true.
            do
            {
                nmsgs = p.NumMsgs;
                retry = false;
                for (int i = nmsgs - 1; i >= 0; i--)
                {
                    // Only the last message may scroll, so only that message is exempt from the
                    // width limit in the loop below.
                    p[i].allowScroll = (i == nmsgs - 1);
                    p[i].Scroll = false;
                    p[i].Align = ContentAlignment.MiddleCenter;
                    p[i].Spacing = 0;
                    p[i].Tamanho = p[i].TamanhoMinimo;
                }
                for (int i = p.NumMsgs - 1; i >= 0; i--)
                {
                    // k is the number of rows left for message i after the separator rows and the
                    // current heights of the messages above it. For example, with 16 rows, 3
                    // messages and earlier heights of 5 and 5, k = 14 - 10 = 4.
                    int k = cfg.Linhas - p.NumMsgs + 1;
                    for (int j = 0; j < i; j++)
                        k -= p[j].bmp.Height;
                    // A message shrinks while it is too wide and cannot scroll, or while it is
                    // taller than k. When k is negative or the bitmap has zero height, the height
                    // test is off.
                    while ((p[i].bmp.Width > p[i].MaxWidth && !p[i].allowScroll) ||
                            ((k < p[i].bmp.Height) && (k >= 0 && p[i].bmp.Height > 0)))
                        retry = p[i].EncolheCortandoTexto() || retry;
                }
            }
            while (retry);
        }

        /// <summary>
        /// Gives every message an equal height share with separator rows reserved, then lets the
        /// page maximise its fields. Returns the number's bitmap followed by each message's bitmap
        /// in order. The number's bitmap is read before MaximizaCampos runs and the message bitmaps
        /// after it.
        /// </summary>
        public static List<RGBbmp> FormatarAuto(int Colunas, int Linhas, ref Pagina p)
        {
            List<RGBbmp> l = new List<RGBbmp>();
            l.Add(p.Num.bmp);

            int i = p.NumMsgs;
            int nmsgs = p.NumMsgs;
            for (i = 0; i < nmsgs; i++)
            {
                p[i].MaxHeight = (Linhas - p.NumMsgs + 1) / p.NumMsgs;
            }

            p.MaximizaCampos();

            for (i = 0; i < nmsgs; i++)
            {
                l.Add(p[i].bmp);
            }

            return l;
        }
    }

}
