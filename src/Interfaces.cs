/*
 * Declares internal contracts for language switching, five-way line offsetting, text access with
 * image insertion, and undo/redo, plus named marker bytes.
 */
namespace SELTEZA
{
    using SELTEZA.Serialization;

    internal interface IMultiIdioma
    {
        void SetLanguage();
    }
    internal interface IOffsetLinha
    {
        void OffsetCenter();
        void OffsetLeft();
        void OffsetRight();
        void OffsetUp();
        void OffsetDown();
    }
    internal interface IText
    {
        string getText();
        bool isEmpty();
        void insertImage(string key);
    }
    internal interface IUndoRedo
    {
        bool CanUndo();
        bool CanRedo();
        void ActionUndo();
        void ActionRedo();
    }
    public enum SpecialByte : byte
    {
        /// <summary>
        /// The explicit values fix the number each marker casts to, and all three are above 127.
        /// </summary>
        STX = 130,
        ETX = 131,
        ETB = 151,
    }
}
