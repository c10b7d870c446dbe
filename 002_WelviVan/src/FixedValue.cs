/*
 * Holds two public static string values shared across the application.
 */
namespace WelviVan
{
    public class FixedValue
    {
        public static string DIR_NAME_APP = "NORTHWIND LAB";
        public static string FNAME_ID = ".northwindlab_1";

        public FixedValue()
        {
        }
    }
}
