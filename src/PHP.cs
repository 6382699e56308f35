using System;
using System.Web;

namespace Shareable
{
    /// <summary>
    /// Use Shareable.Methods Here to Emulate PHP string methods
    /// </summary>
    public static class PHP
    {
        public static String ucwords(String value)=>Methods.getCapitalizeWords(value);
        public static String ucfirst(String value)=> Methods.getUpperFirst(value);

    }
}
