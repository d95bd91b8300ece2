/*
 * Drives the Select Trade Waste applet from the command line, standing in for the parent applet,
 * the framework and the user. The first argument is the service option key and any further ones
 * are keys already assigned. It calls InitView, then Load, builds the grid and label controls,
 * ticks all rows, then clicks Select and prints what is handed back. Each step's Result is added
 * onto result, and each later block runs only while result is still a success. The exit code is 1,
 * with the messages printed, once any step fails, and 0 otherwise.
 */
using System;
using System.Collections;
using System.Linq;
using Welririx.Billing;
using Welririx.Core;
using Welririx.UI.AnyUI;

namespace Welririx.Example
{
    /// <summary>
    /// Does the host's part for the Select Trade Waste dialog: the parent applet, the framework, the user
    /// </summary>
    public static class Program
    {
        public static int Main(string[] p_args)
        {
            SelectTradeWasteApplet objApplet = new SelectTradeWasteApplet();
            // Arguments "1 2" give service option 1 with key 2 already assigned; a non-numeric
            // argument makes int.Parse throw FormatException, and no arguments at all makes
            // p_args[0] throw.
            ArrayList arrAssignedKeys = new ArrayList(p_args.Skip(1).Select(int.Parse).ToArray());

            Result result = objApplet.InitView(int.Parse(p_args[0]), arrAssignedKeys);
            if (result.IsSuccess)
            {
                Console.WriteLine("Opened {0} ({1}x{2}) \"{3}\"", objApplet.OpenedWindow.Url,
                                  objApplet.OpenedWindow.Width, objApplet.OpenedWindow.Height, objApplet.OpenedWindow.Title);
                result += objApplet.Load();
            }

            if (result.IsSuccess)
            {
                // The key column is named "gc" plus the field's key property, so each row is found
                // by its TradeWasteFieldKey.
                GridState objGrid = new GridState(objApplet.CompList.GetByID("TradeWasteFieldCollection"), "gcTradeWasteFieldKey");
                objApplet.SetControlValue("lblSelectAll", "Select All");
                objApplet.SetControlValue("grdTradeWasteType", objGrid);
                foreach (GridState.GridRow objRow in objGrid.Rows)
                {
                    Console.WriteLine("  {0}  {1}", objRow.Cells["gcTradeWasteFieldKey"].Value, objRow.Cells["gcDescription"].Value);
                }

                // In the tests, a first click ticks every row and relabels the control "Un-Select
                // All", so this line prints that label and every key.
                result += objApplet.OnClickSelectAll();
                Console.WriteLine("{0}; ticked: {1}", objApplet.GetControlValueContaining("lblSelectAll"),
                                  string.Join(", ", objGrid.SelectedRows.Select(objRow => objRow.Cells["gcTradeWasteFieldKey"].Value)));
            }

            if (result.IsSuccess)
            {
                result += objApplet.OnClickSelect();
                // In the tests, ClosingValues holds the keys of the ticked rows in row order, so
                // here it holds every listed key.
                Console.WriteLine("Handed back: {0}", string.Join(", ", objApplet.ClosingValues));
            }

            if (!result.IsSuccess)
            {
                // Prints each collected message on a line of its own.
                Console.WriteLine(result);
                return 1;
            }
            return 0;
        }
    }
}
