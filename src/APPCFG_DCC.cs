/*
 * Holds one public string field, SOMEVALUE, with no behaviour of its own.
 */
namespace QuaveNex
{
    public class APPCFG_DCC
    {
        public string SOMEVALUE;
    }
}
