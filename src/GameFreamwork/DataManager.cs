/*
 * Static placeholder for data setup; Init currently does nothing.
 */
namespace GameFreamwork
{
    public static class DataManager
    {
        public static void Init()
        {

        }
    }
}
