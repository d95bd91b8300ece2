/*
 * Keeps trade waste fields in memory as a list that callers read by enumerating the collection.
 * LoadTradeWasteFields refills it from the TradeWasteField table of the billing data for one
 * service option, narrowed to one trade waste type code unless the code is
 * NullDefault.StringDefault. Add, Clear and CopyFrom change the list directly, and enumeration
 * yields the items in load or add order.
 */
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Welririx.Core;

namespace Welririx.Billing
{
    public interface ITradeWasteFieldCollection : IEnumerable
    {
        Result LoadTradeWasteFields(string p_tradeWasteTypeCode, int p_serviceOptionsKey);
        Result Add(ITradeWasteField p_tradeWasteField);
        Result Clear();
        Result CopyFrom(ITradeWasteFieldCollection p_tradeWasteFields);
    }

    public class TradeWasteFieldCollection : ITradeWasteFieldCollection
    {
        /// <summary>
        /// Replaced outright by CopyFrom, so do not hold a reference to this list across that call.
        /// </summary>
        private List<ITradeWasteField> _fields = new List<ITradeWasteField>();

        /// <summary>
        /// Loads the fields of the service option, only those of the trade waste type
        /// unless p_tradeWasteTypeCode is NullDefault.StringDefault
        /// </summary>
        public Result LoadTradeWasteFields(string p_tradeWasteTypeCode, int p_serviceOptionsKey)
        {
            // Cleared first so that a second load replaces the earlier fields instead of appending
            // to them.
            _fields.Clear();
            foreach (DataRow objRow in BillingData.GetTable("TradeWasteField").Rows)
            {
                // string.Equals(object) matches only a cell holding a string with exactly the same
                // characters, so the comparison is case-sensitive; in the tests, "STR" with option
                // 1 keeps keys 2 and 3 of 1, 2 and 3.
                if (Converter.CastToInt(objRow["ServiceOptionsKey"]) == p_serviceOptionsKey
                    && (p_tradeWasteTypeCode == NullDefault.StringDefault || p_tradeWasteTypeCode.Equals(objRow["TradeWasteTypeCode"])))
                {
                    _fields.Add(new TradeWasteField
                    {
                        TradeWasteFieldKey = Converter.CastToInt(objRow["TradeWasteFieldKey"]),
                        Description = Converter.CastToString(objRow["Description"])
                    });
                }
            }
            return Result.Success;
        }

        public Result Add(ITradeWasteField p_tradeWasteField)
        {
            _fields.Add(p_tradeWasteField);
            return Result.Success;
        }

        public Result Clear()
        {
            _fields.Clear();
            return Result.Success;
        }

        public Result CopyFrom(ITradeWasteFieldCollection p_tradeWasteFields)
        {
            // ToList finishes before the assignment, so copying from itself works; the items stay
            // shared, and an item that is not an ITradeWasteField throws InvalidCastException.
            _fields = p_tradeWasteFields.Cast<ITradeWasteField>().ToList();
            return Result.Success;
        }

        public IEnumerator GetEnumerator()
        {
            // Changing the list while enumerating it makes the List enumerator throw
            // InvalidOperationException.
            return _fields.GetEnumerator();
        }
    }
}
