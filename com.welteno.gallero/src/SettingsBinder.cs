using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Reflection;
using System.Runtime.Serialization;
using System.Windows.Forms;

namespace com.welteno.gallero
{
    /// <summary>
    /// Binds the types of a saved settings or window graph (SvAppData, SvWindowData) as a
    /// BinaryFormatter reads it from a file, the server or the version file: this program's own
    /// types and the framework types its saves hold. Any other type is refused with a
    /// SerializationException before an object of it is built.
    /// </summary>
    public class SettingsBinder : SerializationBinder
    {
        /// <summary>
        /// The framework types the saves hold: the collections (with the comparers they carry),
        /// the drawing values and the enums, HorizontalAlignment and SortDirection for the
        /// surrogates of older saves.
        /// </summary>
        private static readonly Type[] PRI_oTypes =
        {
            typeof(ArrayList), typeof(Hashtable), typeof(SortedList), typeof(Comparer), typeof(CompareInfo), typeof(SortVersion),
            typeof(List<>), typeof(Dictionary<,>), typeof(SortedList<,>),
            EqualityComparer<string>.Default.GetType().GetGenericTypeDefinition(), Comparer<double>.Default.GetType().GetGenericTypeDefinition(),
            typeof(Color), typeof(Font), typeof(FontStyle), typeof(GraphicsUnit), typeof(Point), typeof(Size), typeof(Rectangle),
            typeof(FormWindowState), typeof(Keys), typeof(Xceed.Grid.HorizontalAlignment), typeof(Xceed.Grid.SortDirection)
        };

        public override Type BindToType(string sAssemblyName, string sTypeName)
        {
            Type oType = Type.GetType(sTypeName + ", " + sAssemblyName, FindAssembly, null, false);
            if (oType == null || !IsAllowed(oType))
                throw new SerializationException("Type not allowed in saved settings: " + sTypeName + ", " + sAssemblyName);
            return oType;
        }

        /// <summary>
        /// Only the assemblies of the allowed types are looked in, by their simple name.
        /// </summary>
        private static Assembly FindAssembly(AssemblyName oName)
        {
            if (oName.Name == typeof(SettingsBinder).Assembly.GetName().Name)
                return typeof(SettingsBinder).Assembly;
            foreach (Type oType in PRI_oTypes)
                if (oName.Name == oType.Assembly.GetName().Name)
                    return oType.Assembly;
            return null;
        }

        private static bool IsAllowed(Type oType)
        {
            if (oType.IsArray)
                return IsAllowed(oType.GetElementType());
            if (oType.IsGenericType && !oType.IsGenericTypeDefinition)
            {
                foreach (Type oArgument in oType.GetGenericArguments())
                    if (!IsAllowed(oArgument))
                        return false;
                return IsAllowed(oType.GetGenericTypeDefinition());
            }
            return oType.Assembly == typeof(SettingsBinder).Assembly || oType.IsPrimitive || oType == typeof(string) ||
                   oType == typeof(decimal) || oType == typeof(DateTime) || oType == typeof(TimeSpan) ||
                   Array.IndexOf(PRI_oTypes, oType) >= 0;
        }
    }
}
