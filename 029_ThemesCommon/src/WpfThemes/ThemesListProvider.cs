/*
 * Holds one process-wide, replaceable list of theme names, which starts with the single entry
 * "Default".
 */
namespace WpfThemes
{
    using System.Collections.Generic;

    public class ThemesListProvider
    {
        static ThemesListProvider()
        {
            list = new List<string>();
            list.Add("Default");
        }

        private static List<string> list;

        public static List<string> List
        {
            get { return list; }
            set { list = value; }
        }
    }
}
