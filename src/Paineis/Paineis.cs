/*
 * Declares the display kinds, the message kinds and a navigation contract whose events cover
 * directional, backspace, enter and delete input, plus a SendEvent method that takes a string.
 */
namespace SELTEZA.Paineis
{
    using System;
    using SELTEZA;
    using System.Windows.Forms;
    using SELTEZA.Serialization;

    public enum DisplayTypes : int
    {
        Mono = 0,
        Hibrid = 1,
        Poli = 2,
    }

    internal interface INavegacao
    {
        event EventHandler GoLeft;
        event EventHandler GoRight;
        event EventHandler GoUp;
        event EventHandler GoDown;
        event EventHandler BackspacePressed;
        event EventHandler EnterPressed;
        event EventHandler Deleted;

        void SendEvent(String e);
    }

    /// <summary>
    /// Backed by byte, so each message kind fits in one byte.
    /// </summary>
    public enum TipoMsg : byte
    {
        Text = 0,
        Time = 1,
        Date = 2,
        Temperature = 3,
    }
}
