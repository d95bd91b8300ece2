/*
 * Checks that a service option key appears in the ServiceOptions table of the billing data; set
 * ServiceOptionsKey before calling LoadByKey, which reads nothing further from the row.
 */
using System.Data;
using Welririx.Core;

namespace Welririx.Billing
{
    public interface IServiceOptions
    {
        int ServiceOptionsKey { get; set; }
        Result LoadByKey();
    }

    public class ServiceOptions : IServiceOptions
    {
        public struct ResultCodes
        {
            public const long NotFound = 1;
        }

        public int ServiceOptionsKey { get; set; }

        public Result LoadByKey()
        {
            foreach (DataRow objRow in BillingData.GetTable("ServiceOptions").Rows)
            {
                if (Converter.CastToInt(objRow["ServiceOptionsKey"]) == ServiceOptionsKey)
                {
                    return Result.Success;
                }
            }
            // A key with no matching row, such as 9 in the tests' data, gives an Error result with
            // code NotFound.
            return new Result(this, ResultCodes.NotFound, ResultSeverity.Error,
                              "No service option with key " + ServiceOptionsKey + " in LoadByKey().");
        }
    }
}
