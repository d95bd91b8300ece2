/*
 * Page class whose Page_Load handler is empty, so it adds no behavior beyond its Page base class.
 */
using System;

namespace Welririx.Billing
{
	/// <summary>
	/// <seealso cref="SelectTradeWasteApplet"/>	
	/// </summary>
	public class SelectTradeWaste : Welririx.UI.Web.Controls.Page
	{

        protected void Page_Load(object sender, EventArgs e)
		{
		}
	}
}
