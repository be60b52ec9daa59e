/*
 * Turns a field spec into display text for list rows. The pseudo-field INDEX gives the row number,
 * optionally left-padded, and any other name is read from the object by reflection.
 */
using System;
using System.Windows.Forms;

namespace SELTEZA.Listas
{
    public static class ListStaticFunc
    {
        public static string ValorCampo(int index,object obj,Type type,string campo)
        {
            // Only the first dotted part names the value. "INDEX.PADLEFT.3.0" pads index 7 to
            // "007", taking the first character of the fourth part as the pad character.
            string[] props = campo.Split('.');
            string valor=null;
            switch (props[0])
            {
                case "INDEX":
                    valor = index.ToString();
                    if (props.Length > 1 && props[1] == "PADLEFT")
                    {
                        valor = valor.PadLeft(int.Parse(props[2]), props[3].ToCharArray(0, 1)[0]);
                    }
                    break;
                default:
                    // For other names, any parts after the first dot are ignored.
                    valor = ValorPropriedadeObjecto(obj, type, props[0]);
                    break;
            }
            return valor;
        }
        /// <summary>
        /// A property is tried first; otherwise a public field of that name is read. Null becomes ""
        /// either way.
        /// </summary>
        public static string ValorPropriedadeObjecto(object obj, Type type, string nome)
        {
            // The name must be a public property or field of type; if it is neither, GetField
            // returns null and reading from it throws.
            System.Reflection.PropertyInfo property = type.GetProperty(nome);
            if (property != null)
            {
                object value = property.GetValue(obj, null);
                if (value == null)
                    return "";
                else
                    return value.ToString();
            }
            else
                return Convert.ToString(type.GetField(nome).GetValue(obj));
        }
    }
    
}
