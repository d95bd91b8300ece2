/*
 * Tests SelectTradeWasteApplet through a dialog's life: the parent's InitView, the framework's
 * Load, the grid and label controls a page would supply, then the Select All and Select handlers.
 * The expected values assume billing data in which service option 1 has fields 1, 2 and 3, fields
 * 2 and 3 carry type code "STR", and 9 is no service option. The last test checks
 * TradeWasteFieldCollection on its own, without the applet.
 */
using System.Collections;
using System.Linq;
using Welririx.Core;
using Welririx.UI.AnyUI;
using Welririx.UI.Web;
using Xunit;

namespace Welririx.Billing.Tests
{
    public class SelectTradeWasteAppletTests
    {
        /// <summary>
        /// xUnit builds a new instance of the class for each test, so no test sees another's applet
        /// state.
        /// </summary>
        private readonly SelectTradeWasteApplet _applet = new SelectTradeWasteApplet();

        // As the parent applet, then as the framework on the page's first load
        private GridState Open(int p_serviceOptionKey, params int[] p_assignedKeys)
        {
            // Only InitView's success is asserted; Load's messages go into the failure text so
            // that a data problem shows up.
            Assert.True(_applet.InitView(p_serviceOptionKey, new ArrayList(p_assignedKeys)).IsSuccess);
            Result result = _applet.Load();
            Assert.True(result.IsSuccess, result.ToString());
            GridState objGrid = new GridState(_applet.CompList.GetByID("TradeWasteFieldCollection"), "gcTradeWasteFieldKey");
            // The label starts as "Select All", the state the toggle test expects before its first
            // click.
            _applet.SetControlValue("lblSelectAll", "Select All");
            _applet.SetControlValue("grdTradeWasteType", objGrid);
            return objGrid;
        }

        private static int[] Keys(object p_fields)
        {
            // Works on the grid's DataSource and on a collection alike, keeping their enumeration
            // order.
            return ((IEnumerable)p_fields).Cast<ITradeWasteField>().Select(objField => objField.TradeWasteFieldKey).ToArray();
        }

        [Fact]
        public void InitViewOpensTheDialog()
        {
            Assert.True(_applet.InitView(1, new ArrayList()).IsSuccess);
            ModalWindow objWindow = _applet.OpenedWindow;
            Assert.Equal("Applets/SelectTradeWasteApplet/SelectTradeWaste.aspx", objWindow.Url);
            Assert.Equal(new object[] { 670, 500, "Select Trade Waste Types" }, new object[] { objWindow.Width, objWindow.Height, objWindow.Title });
        }

        [Fact]
        public void LoadListsTheFieldsLessTheAssignedOnes()
        {
            // Option 1 has fields 1, 2 and 3, and key 2 is already assigned, so 1 and 3 remain.
            Assert.Equal(new[] { 1, 3 }, Keys(Open(1, 2).DataSource));
        }

        [Fact]
        public void SelectAllTicksThenUnticksEveryRow()
        {
            GridState objGrid = Open(1);
            Assert.True(_applet.OnClickSelectAll().IsSuccess);
            // All three fields of option 1 are listed because none is assigned.
            Assert.Equal(3, objGrid.SelectedRows.Count);
            Assert.Equal("Un-Select All", _applet.GetControlValueContaining("lblSelectAll"));
            // A second click reverses the first, clearing every tick and restoring the label.
            Assert.True(_applet.OnClickSelectAll().IsSuccess);
            Assert.Empty(objGrid.SelectedRows);
            Assert.Equal("Select All", _applet.GetControlValueContaining("lblSelectAll"));
        }

        [Fact]
        public void SelectHandsBackTheTickedKeysAndClearsTheState()
        {
            GridState objGrid = Open(1);
            // The keys are boxed ints, matching the cell values by Equals; the Results are not
            // checked here.
            objGrid.SelectRowByKey(1, true);
            objGrid.SelectRowByKey(3, true);
            Assert.True(_applet.OnClickSelect().IsSuccess);
            // The keys come back in row order, and the two state values read null once closing has
            // cleaned up.
            Assert.Equal(new object[] { 1, 3 }, _applet.ClosingValues);
            Assert.Null(_applet.GetStateValue("ServiceOptionKey"));
            Assert.Null(_applet.GetStateValue("AccountTWCollection"));
        }

        [Fact]
        public void UnknownServiceOptionFailsTheLoad()
        {
            // Only Load is asserted, because key 9 is absent from the data.
            _applet.InitView(9, new ArrayList());
            Assert.False(_applet.Load().IsSuccess);
        }

        [Fact]
        public void TradeWasteTypeCodeNarrowsTheFields()
        {
            TradeWasteFieldCollection objFields = new TradeWasteFieldCollection();
            Assert.True(objFields.LoadTradeWasteFields("STR", 1).IsSuccess);
            Assert.Equal(new[] { 2, 3 }, Keys(objFields));
        }
    }
}
