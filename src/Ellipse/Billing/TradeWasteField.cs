namespace Welririx.Billing
{
    public interface ITradeWasteField
    {
        int TradeWasteFieldKey { get; }
        string Description { get; }
    }

    /// <summary>
    /// A trade waste field of a service option, as the trade waste grid shows it
    /// </summary>
    public class TradeWasteField : ITradeWasteField
    {
        /// <summary>
        /// This is the grid's gcTradeWasteFieldKey cell, and the dialog hands it back.
        /// </summary>
        public int TradeWasteFieldKey { get; set; }

        public string Description { get; set; }
    }
}
