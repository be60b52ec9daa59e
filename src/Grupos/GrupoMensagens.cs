/*
 * Fixed set of MaxLinhas message lines plus a separate number message, Num, which is not in the
 * list. The constructor creates the lines and subscribes to each of them and to Num. Any change
 * then recomputes which line may scroll, which is the last non-empty line only. Add is blocked
 * because the number of lines is fixed.
 */
using System;
using System.Drawing;

using SELTEZA.Paineis;
using SELTEZA.Events;
using SELTEZA.Serialization;

namespace SELTEZA.Grupos
{
    public class GrupoMensagens : Grupo
    {
        /// <summary>
        /// Static, so a change affects every instance constructed afterwards.
        /// </summary>
        public static int MaxLinhas = 3;

        public bool NumEsq
        {
            get { return Num.Align == ContentAlignment.MiddleLeft; }
        }
        private Mensagem _num;
        public Mensagem Num
        { 
            get
            {
                return _num; 
            }
            set
            { 
                _num = value;
            } 
        }
        public GrupoMensagens()
        {
            Num = new Mensagem();
            Num.Align = ContentAlignment.MiddleLeft;
            Num.Changed += mensagem_Changed;
            for (int i = 0; i < MaxLinhas; i++)
            {
                Mensagem msg = new Mensagem();
                msg.Parent = this;
                msg.Changed += mensagem_Changed;
                // base.Add bypasses the overriding Add that throws; Grupo.Add also subscribes the
                // group's own OnChanged to the line.
                base.Add(msg);
            }
        }
        void mensagem_Changed(Object sender, UpdateEventArgs e)
        {
            for (int n = 0; n < MaxLinhas; n++)
                this[n].allowScroll = (n == NumMsgs - 1);
        }
        public override int Add(object value)
        {
            throw new Exception("Nao usar ADD");
        }
        public new Mensagem this[int index] 
        {
            get 
            {
                if (index >= Count || index < 0)
                return null;
                return (Mensagem)base[index]; 
            }
            set
            {
                base[index] = value;
            }
        }
        //nº de linhas usadas(1,2 ou 3)
        public int NumMsgs
        {
            get
            {
                if (Count == 0)
                    return 0;
                for (int n = MaxLinhas - 1; n >= 0; n--)
                    if (this[n].MsgObjects.Count > 0)
                        return n + 1;
                return 0;
            }
        }
    }
}
