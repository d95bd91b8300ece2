// Stand-in for the Welririx framework, the host that loads applets and pages, which can't be had here:
// only the members that the applet, its page and a host driving them call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Welririx.Core;
using Welririx.Core.Business;

namespace Welririx.UI.AnyUI
{
    /// <summary>
    /// State of a grid on a page: a row per item of the data source, a cell "gc" + name per public property
    /// </summary>
    public class GridState
    {
        public class GridCell
        {
            public object Value;
        }

        public class GridRow
        {
            public Dictionary<string, GridCell> Cells = new Dictionary<string, GridCell>();
            public bool Selected;
        }

        private readonly string _keyColumn;

        public object DataSource { get; private set; }

        public List<GridRow> Rows { get; } = new List<GridRow>();

        public List<GridRow> SelectedRows
        {
            get { return Rows.FindAll(objRow => objRow.Selected); }
        }

        public GridState(object p_dataSource, string p_keyColumn)
        {
            DataSource = p_dataSource;
            _keyColumn = p_keyColumn;
            foreach (object objItem in (IEnumerable)p_dataSource)
            {
                GridRow objRow = new GridRow();
                foreach (PropertyInfo objProperty in objItem.GetType().GetProperties())
                {
                    objRow.Cells["gc" + objProperty.Name] = new GridCell { Value = objProperty.GetValue(objItem) };
                }
                Rows.Add(objRow);
            }
        }

        public Result SelectRowByKey(object p_key, bool p_isSelected)
        {
            GridRow objRow = Rows.Find(objItem => objItem.Cells[_keyColumn].Value.Equals(p_key));
            if (objRow == null)
            {
                return new Result(this, 0, ResultSeverity.Error, "No row with key " + p_key + " in SelectRowByKey().");
            }
            objRow.Selected = p_isSelected;
            return Result.Success;
        }
    }
}

namespace Welririx.UI.Web
{
    public class ModalWindow
    {
        public string Url;
        public int Width;
        public int Height;
        public string Title;
    }

    /// <summary>
    /// An applet shown in a page of its own, opened by a parent applet
    /// </summary>
    public abstract class ChildVisualApplet
    {
        private readonly Hashtable _state = new Hashtable();
        private readonly Hashtable _controls = new Hashtable();

        public ComponentList CompList { get; } = new ComponentList();

        public ModalWindow OpenedWindow { get; private set; }

        public object[] ClosingValues { get; private set; }

        protected string CurrentUser
        {
            get { return Environment.UserName; }
        }

        protected abstract string PageUrl { get; }

        /// <summary>
        /// Folder of the applet's page under the web root
        /// </summary>
        protected string PagePath
        {
            get { return "Applets/" + GetType().Name; }
        }

        /// <summary>
        /// What the framework runs on the page's first load
        /// </summary>
        public Result Load()
        {
            Result result = SetDefaultValues();
            if (result.IsSuccess)
            {
                result += InitialLoad();
            }
            return result;
        }

        protected virtual Result SetDefaultValues()
        {
            return Result.Success;
        }

        protected virtual Result InitialLoad()
        {
            return Result.Success;
        }

        protected virtual void CleanUpStateSettings()
        {
        }

        /// <summary>
        /// A new instance of the class whose full name is the moniker, or null
        /// </summary>
        protected object NewComponent(string p_moniker, string p_user)
        {
            Type objType = AppDomain.CurrentDomain.GetAssemblies()
                .Select(objAssembly => objAssembly.GetType(p_moniker)).FirstOrDefault(objItem => objItem != null);
            return objType == null ? null : Activator.CreateInstance(objType);
        }

        protected void SaveStateValue(string p_name, object p_value)
        {
            _state[p_name] = p_value;
        }

        public object GetStateValue(string p_name)
        {
            return _state[p_name];
        }

        protected void ClearStateValue(string p_name)
        {
            _state.Remove(p_name);
        }

        protected string GetDecoratedName(string p_name)
        {
            return GetType().Name + "_" + p_name;
        }

        public void SetControlValue(string p_name, object p_value)
        {
            _controls[GetDecoratedName(p_name)] = p_value;
        }

        protected object GetControlValue(string p_decoratedName)
        {
            return _controls[p_decoratedName];
        }

        private string FindControl(string p_part)
        {
            return _controls.Keys.Cast<string>().FirstOrDefault(strName => strName.Contains(p_part));
        }

        public object GetControlValueContaining(string p_part)
        {
            return GetControlValue(FindControl(p_part) ?? "");
        }

        protected Result SetControlValueContaining(string p_part, object p_value)
        {
            string strName = FindControl(p_part);
            if (strName == null)
            {
                return new Result(this, 0, ResultSeverity.Error, "No control named like " + p_part + ".");
            }
            _controls[strName] = p_value;
            return Result.Success;
        }

        protected Result OpenModalWindow(string p_url, int p_width, int p_height, string p_title)
        {
            if (!File.Exists(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, p_url)))
            {
                return new Result(this, 0, ResultSeverity.Error, "Page " + p_url + " not found.");
            }
            OpenedWindow = new ModalWindow { Url = p_url, Width = p_width, Height = p_height, Title = p_title };
            return Result.Success;
        }

        /// <summary>
        /// Keeps the values for the parent to read, then cleans up the applet's state
        /// </summary>
        protected Result CloseModalView(object[] p_values)
        {
            ClosingValues = p_values;
            CleanUpStateSettings();
            return Result.Success;
        }
    }
}

namespace Welririx.UI.Web.Controls
{
    public class Page : System.Web.UI.Page
    {
    }
}
