/*
 * Runs a modal dialog that lets the user pick trade waste fields for one service option. The
 * parent calls InitView with a service option key and a list of field keys; both are saved in
 * state and the page is opened as a modal window. On initial load the service option is loaded by
 * that key, and the field collection created in SetDefaultValues is filled with that option's
 * fields, leaving out those whose keys are in the saved list. The select-all handler marks or
 * unmarks every grid row, using a label whose text flips between "Select All" and "Un-Select All"
 * as its toggle state. The select handler gathers the keys of the checked rows and passes them to
 * CloseModalView, and CleanUpStateSettings clears both state values.
 */
using System;
using System.Collections;
using System.Security;
using System.Web;
using System.Web.UI.WebControls;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.UI.AnyUI;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;

namespace Welririx.Billing
{
    /// <summary>
    /// This applet displays all TradeWaste types in Grid and allows to select current environment
    /// </summary>
    public class SelectTradeWasteApplet : ChildVisualApplet
    {
        #region "Class Variables"
        // Result codes that can occur in either class methods, or applet methods
        public struct ResultCodesApplet
        {
            /// <summary>
            /// Error code used by every error Result this applet raises when a component cannot be
            /// created or found.
            /// </summary>
            public const long NULLComponent = 0;
        }

        private const string _PAGEUrl = "SelectTradeWaste.aspx";
        private const int _WIDTH = 670;
        private const int _HEIGHT = 500;
        private const string _TITLE = "Select Trade Waste Types";
        /// <summary>
        /// ID under which SetDefaultValues registers the field collection in CompList and under
        /// which LoadEachTradeWasteType fetches it again.
        /// </summary>
        private const string _TRADEWASTEFIELDS = "TradeWasteFieldCollection";
        /// <summary>
        /// Moniker given to NewComponent both for the CompList collection and for the temporary
        /// collection that holds the filtered fields.
        /// </summary>
        private const string _TRADEWASTEFIELDSMoniker = "Welririx.Billing.TradeWasteFieldCollection";
        private const string _TRADEWASTETYPESMoniker = "Welririx.Billing.TradeWasteTypeCollection";        
        private const string _ACCOUNTTWFIELDSMoniker = "Welririx.Billing.AccountTWFieldCollection";
        private const string _ACCOUNTTWFIELDMoniker = "Welririx.Billing.AccountTWField";
        private const string _ACCOUNTSERVICEMoniker = "Welririx.Billing.AccountService";
        private const string _SERVICEOPTIONSMoniker = "Welririx.Billing.ServiceOptions";
        /// <summary>
        /// Grid control name; OnClickSelectAll looks it up through GetDecoratedName, while
        /// OnClickSelect uses GetControlValueContaining.
        /// </summary>
        private const string _TRADEWASTETYPEGrid = "grdTradeWasteType";
        /// <summary>
        /// Label whose text serves as the select-all toggle state as well as its caption.
        /// </summary>
        private const string _LABELSELECTALL = "lblSelectAll";

        // State variables
        private const string _SVACCOUNTTWCOLLECTION = "AccountTWCollection";
        /// <summary>
        /// Both state keys hold the values InitView receives; LoadTradeWasteTypes and
        /// LoadEachTradeWasteType read them, and CleanUpStateSettings clears them.
        /// </summary>
        private const string _SVSERVICEOPTIONKEY = "ServiceOptionKey";

        #endregion

        #region "Properties"
        #endregion

        #region "Methods"

        #region "Create/Load/Save Methods"

        /// <summary>
        /// Page Url Access
        /// </summary>
        /// <returns>Page Url</returns>
        protected override string PageUrl
        {
            get
            {
                // Joins the base PagePath and the page file name with a slash.
                return base.PagePath + "/" + _PAGEUrl;
            }
        }

        /// <summary>
        /// Set all defaults here.
        /// </summary>
        /// <returns>Result containing the error (if any) </returns>
        protected override Result SetDefaultValues()
        {
            Result result = Result.Success;

            // Base defaults run first, and the field collection is created only if they succeeded.
            result += base.SetDefaultValues();

            // Initialize any CompList components here.
            if (result.IsSuccess)
            {
                // The as-cast yields null if NewComponent returns null or an object of another
                // type, which leads to the error branch below.
                ITradeWasteFieldCollection objTWFields = this.NewComponent(_TRADEWASTEFIELDSMoniker, CurrentUser) as ITradeWasteFieldCollection;
                if (objTWFields != null)
                {
                    // Registering the collection here lets LoadEachTradeWasteType retrieve this
                    // same instance later by its ID.
                    CompList.Add(objTWFields, _TRADEWASTEFIELDS);
                }
                else
                {
                    result += new Result(this,
                                         ResultCodesApplet.NULLComponent,
                                         ResultSeverity.Error,
                                         "Unable to Create Trade Waste Field object in "
                                         + "SetDefaultValues().");
                }
            }

            return result;
        }


        /// <summary>
        /// Sets the state variable for this applet to null.
        /// </summary>
        /// <returns>Nothing</returns>
        protected override void CleanUpStateSettings()
        {
            base.CleanUpStateSettings();
            // Removes the two values InitView saved.
            this.ClearStateValue(_SVACCOUNTTWCOLLECTION);
            this.ClearStateValue(_SVSERVICEOPTIONKEY);
        }

        /// <summary>
        ///  Public interface the parent applet calls to set initialize values.
        /// - saving state
        /// - open the tradewaste selection dialog window
        /// </summary>
        /// <returns> Success or Error </returns>
        public Result InitView(int p_serviceOptionKey, ArrayList p_tradeWasteFieldKeys)
        {
            Result result = Result.Success;
            // These values must be saved before the dialog opens, because InitialLoad reads them
            // through LoadTradeWasteTypes.
            this.SaveStateValue(_SVSERVICEOPTIONKEY, p_serviceOptionKey);
            this.SaveStateValue(_SVACCOUNTTWCOLLECTION, p_tradeWasteFieldKeys);

            // Open dialog window
            result += OpenModalWindow(this.PageUrl, _WIDTH, _HEIGHT, _TITLE);
            return result;
        }

        #endregion

        #region "Event Methods"
        /// <summary>
        /// Performs initial applet set-up.  This method is called when the applet
        /// is first loaded at the start of rendering Web Page. 
        /// </summary>
        /// <returns>Nothing</returns>
        protected override Result InitialLoad()
        {
            Result result = Result.Success;

            result += base.InitialLoad();

            // Fields are loaded only if the base initial load succeeded.
            if (result.IsSuccess)
            {
                result += LoadTradeWasteTypes();
            }

            return result;
        }

        /// <summary>
        /// Load trade waste fields and pre-select it if they are already selected
        /// </summary>
        private Result LoadTradeWasteTypes()
        { 
            Result result = Result.Success;
            //Load ServiceOption into CompList
            object objServiceOptionKey = GetStateValue(_SVSERVICEOPTIONKEY);
            // With no service option key in state, nothing is loaded and success is returned.
            if (objServiceOptionKey != null)
            {
                IServiceOptions objServiceOption = this.NewComponent(_SERVICEOPTIONSMoniker, CurrentUser) as IServiceOptions;
                if (objServiceOption != null)
                {
                    // The key is stored as a boxed object, so CastToInt converts it back before
                    // LoadByKey.
                    objServiceOption.ServiceOptionsKey = Converter.CastToInt(objServiceOptionKey);
                    result += objServiceOption.LoadByKey();
                }
                else
                {
                    result += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, "Null object objServiceOption in complist  in LoadTradeWasteTypes()");
                }


                // A null component adds an error above, so this check keeps a null option from
                // reaching LoadEachTradeWasteType; a failed LoadByKey also stops here.
                if (result.IsSuccess)
                {
                    //Load TradeWasteFields into CompList
                    result += LoadEachTradeWasteType(objServiceOption);

                }
            }

            return result;
        
        }

        /// <summary>
        /// Load trade waste fields and pre-select it if they are already selected
        /// </summary>
        private Result LoadEachTradeWasteType(IServiceOptions p_serviceOption)
        {
            Result result = Result.Success;

            // This is the collection SetDefaultValues added to CompList; it is filled and filtered
            // in place.
            ITradeWasteFieldCollection objTradeWasteFields = CompList.GetByID(_TRADEWASTEFIELDS) as ITradeWasteFieldCollection;            
            if (objTradeWasteFields != null)
            {                

                //Load Current Trade Waste Fields (Unselected)
                result += objTradeWasteFields.LoadTradeWasteFields(NullDefault.StringDefault, p_serviceOption.ServiceOptionsKey);

                if (result.IsSuccess)
                {
                    //Remove fields that are not selected
                    ArrayList arrLoadedTWKeys = this.GetStateValue(_SVACCOUNTTWCOLLECTION) as ArrayList;
                    // An empty key list keeps every loaded field. Example: loaded keys 1, 2 and 3
                    // with a saved list of [2] leave the collection holding 1 and 3.
                    if (arrLoadedTWKeys.Count > 0)
                    {
                        // Kept fields are gathered in a second collection while the first is
                        // enumerated, and the first is then cleared and refilled from it. If this
                        // creation fails, the collection stays unfiltered and no error is added.
                        ITradeWasteFieldCollection objTWFieldSelected = this.NewComponent(_TRADEWASTEFIELDSMoniker, CurrentUser) as ITradeWasteFieldCollection;
                        if (objTWFieldSelected != null)
                        {

                            foreach (ITradeWasteField objField in objTradeWasteFields)
                            {
                                // ArrayList.Contains compares boxed values with Equals, so a key
                                // matches only if the saved list holds it as the same numeric type
                                // as TradeWasteFieldKey.
                                if (!arrLoadedTWKeys.Contains(objField.TradeWasteFieldKey))
                                {
                                    result += objTWFieldSelected.Add(objField);
                                }
                            }

                            //Clear TWFieldCollection
                            result += objTradeWasteFields.Clear();
                            if (result.IsSuccess)
                            {
                                result += objTradeWasteFields.CopyFrom(objTWFieldSelected);
                            }
                        }
                    }
                }

            }
            else
            {
                result += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, "Null object objTradeWasteFields in complist  in LoadTradeWasteTypes()");
            }

            return result;
        }

        public Result OnClickSelectAll()
        {
            Result result = Result.Success;
            
            if (result.IsSuccess)
            {
                GridState grdTradeWasteType = GetControlValue(GetDecoratedName(_TRADEWASTETYPEGrid)) as GridState;
                // If the grid or its DataSource is missing, nothing happens and success is
                // returned.
                if (grdTradeWasteType != null && grdTradeWasteType.DataSource != null)
                {
                    result += SelectUnSelectGridItems(grdTradeWasteType);
                }
            }
            return result;
        }

        /// <summary>
        /// Event method for OK button click. Gets the selected items and
        /// returns it for process
        /// </summary>
        /// <returns>Result containing the error (if any) </returns>
        public Result OnClickSelect()
        {
            Result result = Result.Success;

            // Unlike the select-all handler, a missing grid here is reported as an error.
            GridState grdTradeWasteType = GetControlValueContaining(_TRADEWASTETYPEGrid) as GridState;
            if (grdTradeWasteType != null)
            {                                
                result += ProcessSelectedTradeWasteTypes(grdTradeWasteType);
            }
            else
            {
                result += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, "Unable to retrieve GridState in OnClickSelect().");
            }

            return result;
        }

        /// <summary>
        /// Select/Unselect All Grid Items
        /// </summary>
        private Result SelectUnSelectGridItems(GridState p_tradeWasteType)
        {
            Result result = Result.Success;

            
            ITradeWasteFieldCollection objTradeWasteFields = p_tradeWasteType.DataSource as ITradeWasteFieldCollection;
            if (objTradeWasteFields != null)
            {
                // The label text is upper-cased before comparison, so differences in case do not
                // matter; any other text leaves the grid and label unchanged.
                string strLabelValue = Converter.CastToString(GetControlValueContaining(_LABELSELECTALL));
                if (strLabelValue.ToUpper().Equals("SELECT ALL"))
                {
                    // When the label reads "Select All", every row is selected; "Un-Select All"
                    // unselects every row.
                    result += ProcessTradeWasteField(p_tradeWasteType, objTradeWasteFields, true);
                }
                else if (strLabelValue.ToUpper().Equals("UN-SELECT ALL"))
                {
                    result += ProcessTradeWasteField(p_tradeWasteType, objTradeWasteFields, false);
                }
            }
            else
            {
                result += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, "Null object objAccountTWFields  in OnClickSelectAll()");
            }
            return result;
        }

        private Result ProcessTradeWasteField(GridState p_tradeWasteType, ITradeWasteFieldCollection p_tradeWasteFields, bool p_isSelected)
        {
            Result result = Result.Success;

            // The label is set to the opposite action: selecting sets it to "Un-Select All" and
            // unselecting sets it to "Select All", so the next click reverses the last one.
            string strSelectAllLabel = p_isSelected ? "Un-Select All" : "Select All";
            foreach (ITradeWasteField objTradeWasteField in p_tradeWasteFields)
            {
                // Fields with a key of 0 or less are skipped, and their rows are left as they are.
                if (objTradeWasteField.TradeWasteFieldKey > 0)
                {
                    result += p_tradeWasteType.SelectRowByKey(objTradeWasteField.TradeWasteFieldKey, p_isSelected);
                }
            }
            // The label changes only if every SelectRowByKey call succeeded, because their results
            // accumulate.
            if (result.IsSuccess)
            {
                result += SetControlValueContaining(_LABELSELECTALL, strSelectAllLabel);
            }

            return result;
        }

        /// <summary>
        /// Event method for OK button click. Gets the selected items and
        /// returns it for process
        /// </summary>
        /// <returns>Result containing the error (if any) </returns>
        private Result ProcessSelectedTradeWasteTypes(GridState p_tradeWasteType)
        {
            Result result = Result.Success;

            ArrayList arrSelectedTradeWasteFieldKeys = new ArrayList();
            //Retrieve Selected Rows
            if (p_tradeWasteType.SelectedRows.Count > 0)
            {
                foreach (GridState.GridRow objRow in p_tradeWasteType.SelectedRows)
                {
                    // Each key is read from the row's "gcTradeWasteFieldKey" cell and converted
                    // with CastToInt.
                    arrSelectedTradeWasteFieldKeys.Add(Converter.CastToInt(objRow.Cells["gcTradeWasteFieldKey"].Value));
                }

            }

            // Copies the keys into an object array in the same order for CloseModalView; with no
            // selected rows an empty array is passed.
            object[] arrClosingValues = new object[arrSelectedTradeWasteFieldKeys.Count];
            for (int i = 0; i < arrSelectedTradeWasteFieldKeys.Count; i++)
            {
                arrClosingValues[i] = arrSelectedTradeWasteFieldKeys[i];
            }

            //Closing Return Values                                                
            if (result.IsSuccess)
            {
                result += CloseModalView(arrClosingValues);
            }
            return result;
        }
        #endregion // Event Methods

        #endregion // Methods
    }
}
