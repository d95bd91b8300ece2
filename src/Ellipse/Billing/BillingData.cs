using System;
using System.Data;
using System.IO;

namespace Welririx.Billing
{
    internal static class BillingData
    {
        /// <summary>
        /// A table of App_Data/Billing.xml under the application folder
        /// </summary>
        public static DataTable GetTable(string p_name)
        {
            DataSet objData = new DataSet();
            // The file is read again on every call, and a missing file throws.
            objData.ReadXml(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "App_Data", "Billing.xml"));
            // A table name that is not in the file gives null.
            return objData.Tables[p_name];
        }
    }
}
