/*
 * Holds the bundle names for styles and scripts; both groups use the same two names.
 */
namespace Oblalix.Web.BasicTheme;

public class DalmelioBundles
{
    public static class Styles
    {
        public static string Global = "Dalmelio.Global";

        public static string App = "Dalmelio.App";
    }

    public static class Scripts
    {
        public static string Global = "Dalmelio.Global";

        public static string App = "Dalmelio.App";
    }
}
