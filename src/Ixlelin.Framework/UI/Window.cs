/*
 * Builds the HTML page of a screen. Window gathers the parts handed to its Add methods, loads
 * captions in OnInit and, in Render, writes the head with inline style and script, the hidden
 * status and panel fields, tabs, toolbars, messages, the WebLookup box with its WebOption column
 * choice, the XForm fields and the cell panel. Every button, tab and lookup posts through the
 * script's Post function, which fills the event fields before submitting the single form.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using Dot.StreamObject;
using Ixlelin.Framework.Util;

namespace Ixlelin.Framework.UI
{
    // The choice of the column a lookup searches; hidden where STATUS_CODE is HIDDEN.
    public class WebOption : AComponent
    {
        /// <summary>
        /// Each entry is a {value, caption} pair kept in the order Add was called; duplicates are
        /// kept and each becomes its own option.
        /// </summary>
        private List<string[]> _Options = new List<string[]>();

        private string _VIEW_STATUS_CODE = "";
        public string VIEW_STATUS_CODE
        {
            get { return _VIEW_STATUS_CODE; }
            set { _VIEW_STATUS_CODE = value; }
        }

        private string _VIEW_STAGEU_CODE = "";
        public string VIEW_STAGEU_CODE
        {
            get { return _VIEW_STAGEU_CODE; }
            set { _VIEW_STAGEU_CODE = value; }
        }

        public void Add(string Value, string Caption)
        {
            _Options.Add(new string[] { Value, Caption });
        }

        /// <summary>
        /// Every option whose value equals Text is marked selected, and if none matches the browser
        /// shows the first. A HIDDEN select is only hidden by style, so its value is still posted
        /// with the form.
        /// </summary>
        protected internal override string Input(bool Editable)
        {
            string cHtml = "<select name=\"" + E(Name) + "\" id=\"" + E(Name) + "\"" + (STATUS_CODE == "HIDDEN" ? " style=\"display:none\"" : "") + ">";
            foreach (string[] cOption in _Options)
                cHtml += "<option value=\"" + E(cOption[0]) + "\"" + (cOption[0] == Text ? " selected" : "") + ">" + E(cOption[1]) + "</option>";
            return cHtml + "</select>";
        }
    }

    // The lookup box: the text to look up, the column choice and the button that posts LOOKUP.
    public class WebLookup : AComponent
    {
        /// <summary>
        /// The fixed Name serves as both name and id of the text box, so the lookup text always
        /// posts under Txt_Quick_Lookup.
        /// </summary>
        public WebLookup()
        {
            Name = "Txt_Quick_Lookup";
        }

        private StreamContext _Trans;
        public StreamContext Trans
        {
            get { return _Trans; }
            set { _Trans = value; }
        }

        private string _DbName = "";
        public string DbName
        {
            get { return _DbName; }
            set { _DbName = value; }
        }

        private WebOption _XWebOption = new WebOption();
        public WebOption XWebOption
        {
            get { return _XWebOption; }
            set { _XWebOption = value; }
        }

        /// <summary>
        /// The button calls the page script's Post with event LOOKUP and status VIEW, so a lookup
        /// posts as a VIEW event whatever the current view status.
        /// </summary>
        protected internal override string Input(bool Editable)
        {
            return "<div class=\"lookup\"><input type=\"text\" name=\"" + E(Name) + "\" id=\"" + E(Name) + "\" value=\"" + E(Text) + "\">"
                + _XWebOption.Input(true) + "<button type=\"button\" id=\"btn_LOOKUP\" onclick=\"Post('LOOKUP','VIEW')\">" + E(Caption) + "</button></div>";
        }

        public override void Render(HtmlTextWriter objTextWriter, string VIEW_STATUS_CODE, StreamContext Trans)
        {
            objTextWriter.Write(Input(true));
        }
    }

    // The fields of a screen in the order of their Index, a new row where NEW_LINE; then the audit
    // and security captions.
    public class XForm
    {
        /// <summary>
        /// Fields are kept in add order and sorted by Index only when rendered; OrderBy is a stable
        /// sort, so fields with equal Index keep the order in which they were added.
        /// </summary>
        private List<AComponent> _Objects = new List<AComponent>();
        /// <summary>
        /// The audit and security components are not sorted: they render in add order, in a table
        /// of their own after the fields.
        /// </summary>
        private List<AComponent> _AuthObjects = new List<AComponent>();
        private List<VContexts> _Depends = new List<VContexts>();

        private string _UID_CODE = "";
        public string UID_CODE
        {
            get { return _UID_CODE; }
            set { _UID_CODE = value; }
        }

        private string _DbName = "";
        public string DbName
        {
            get { return _DbName; }
            set { _DbName = value; }
        }

        public void AddObject(AComponent objComponent) { _Objects.Add(objComponent); }
        public void AuthObject(AComponent objComponent) { _AuthObjects.Add(objComponent); }
        public void AddXDepend(List<VContexts> objDepends) { _Depends.AddRange(objDepends); }

        public void Render(HtmlTextWriter objTextWriter, string VIEW_STATUS_CODE, StreamContext Trans)
        {
            foreach (List<AComponent> oObjects in new List<AComponent>[] { _Objects.OrderBy(o => o.Index).ToList(), _AuthObjects })
            {
                objTextWriter.Write("<table class=\"form\"><tr>");
                bool bFirst = true;
                foreach (AComponent oObject in oObjects)
                {
                    // A row ends only before a visible NEW_LINE component that follows some
                    // visible one, and bFirst stays true through leading hidden ones. For hidden,
                    // visible, visible-with-NEW_LINE, the second component goes in the first row
                    // and the third opens a new row.
                    if (oObject.NEW_LINE && !bFirst && oObject.STATUS_CODE != "HIDDEN") objTextWriter.Write("</tr><tr>");
                    bFirst = bFirst && oObject.STATUS_CODE == "HIDDEN";
                    oObject.Render(objTextWriter, VIEW_STATUS_CODE, Trans);
                }
                objTextWriter.Write("</tr></table>");
            }
            // Each dependency writes a script that empties the element CONTROL_NAME in the browser
            // when DEPEND_NAME changes; the scripts follow both tables, so those elements already
            // exist when the scripts run.
            foreach (VContexts oDepend in _Depends)
            {
                objTextWriter.Write("<script>document.getElementById('" + AComponent.E(oDepend["DEPEND_NAME"]) + "').addEventListener('change',function(){document.getElementById('"
                    + AComponent.E(oDepend["CONTROL_NAME"]) + "').value='';});</script>");
            }
        }
    }

    // The page of a screen: its status fields and panel state, tabs, toolbars, messages, lookup box,
    // form and grid, and the script that posts events. A DEFAULT into another view status (New)
    // posts an empty form but for its first field, the key of the header that the lines belong to.
    public class Window : XContext
    {
        /// <summary>
        /// Post writes event, status and options into the hidden fields and submits. A DEFAULT into
        /// another status empties every input and textarea of the form tables but the first, so
        /// DEFAULT with NEW from VIEW keeps a[0] and clears a[1] onward. RefreshData posts only
        /// when field n is editable and changed from its loaded value. Tab points the form at the
        /// tab's .aspx and posts ACTIVETAB as VIEW. Page sets n_PAGE and submits without touching
        /// the event fields.
        /// </summary>
        private const string SCRIPT = "<script>"
            + "function Post(e,s,o){var f=document.forms[0];f.ZZEventArgs.value=e;f.ZZEventStatus.value=s;f.ZZEventOpts.value=o||'';"
            + "if(e=='DEFAULT'&&s!=f.ZZVIEW_STATUS_CODE.value){var a=f.querySelectorAll('table.form input,table.form textarea');for(var i=1;i<a.length;i++)a[i].value='';}"
            + "f.submit();}"
            + "function RefreshData(u,m,n){var x=document.getElementById(n);if(x.readOnly||x.value==x.defaultValue)return;"
            + "Post('DEFAULT',document.forms[0].ZZVIEW_STATUS_CODE.value,u+'|'+m+'|'+n);}"
            + "function Tab(u){document.forms[0].action=u+'.aspx';Post('ACTIVETAB','VIEW');}"
            + "function Page(n,p){var f=document.forms[0];f[n+'_PAGE'].value=p;f.submit();}</script>";
        private const string STYLE = "<style>body{font-family:sans-serif;font-size:13px}td.cap{text-align:right;color:#444}.req{color:#c00}"
            + ".tabs a{padding:4px 10px;border:1px solid #999;text-decoration:none}.tabs a.on{background:#def}.msg{color:#c00}"
            + "table.grid{border-collapse:collapse}table.grid td,table.grid th{border:1px solid #bbb;padding:2px 6px}"
            + "tr.current{background:#ffd}input[readonly],textarea[readonly]{background:#eee}</style>";

        private WebPanels _Panels = new WebPanels();
        private WebLookup _Lookup;
        private XForm _Form;
        private WebCellsPanel _WxfPanel;
        /// <summary>
        /// AddToolBar appends while the other Add methods replace, so toolbars render in the order
        /// added and a second AddWebForm drops the first form; lookup, form and cell panel stay
        /// null until added, and Render skips any that is null.
        /// </summary>
        private List<WebBTNS> _ToolBars = new List<WebBTNS>();
        private ZZCaptions _Captions = new ZZCaptions();
        private string _Action = "";

        private string _LOGON_LANG = "";
        public string LOGON_LANG
        {
            get { return _LOGON_LANG; }
            set { _LOGON_LANG = value; }
        }

        private string _DbName = "";
        public string DbName
        {
            get { return _DbName; }
            set { _DbName = value; }
        }

        private string _VIEW_STATUS_CODE = "";
        public string VIEW_STATUS_CODE
        {
            get { return _VIEW_STATUS_CODE; }
            set { _VIEW_STATUS_CODE = value; }
        }

        private string _VIEW_STAGEU_CODE = "";
        public string VIEW_STAGEU_CODE
        {
            get { return _VIEW_STAGEU_CODE; }
            set { _VIEW_STAGEU_CODE = value; }
        }

        private string _Template = "";
        public string Template
        {
            get { return _Template; }
            set { _Template = value; }
        }

        private XStatus _WindowsStatus = new XStatus();
        public XStatus WindowsStatus
        {
            get { return _WindowsStatus; }
            set { _WindowsStatus = value; }
        }

        private List<LogisticException> _Exceptions = new List<LogisticException>();
        public List<LogisticException> Exceptions
        {
            get { return _Exceptions; }
            set { _Exceptions = value; }
        }


        public void AddPanels(WebPanels objPanels) { _Panels = objPanels; }
        public void AddLookUp(WebLookup objLookup) { _Lookup = objLookup; }
        public void AddWebForm(XForm objForm) { _Form = objForm; }
        public void AddWxfPanel(WebCellsPanel objPanel) { _WxfPanel = objPanel; }
        public void AddToolBar(WebBTNS objBTNS) { _ToolBars.Add(objBTNS); }

        /// <summary>
        /// The captions take DbName when OnInit runs, so DbName must be set before it; a later
        /// change to DbName does not reach _Captions.
        /// </summary>
        public void OnInit(HttpContext objHttpContext)
        {
            _Action = objHttpContext.Request.FilePath;
            _Captions.DbName = DbName;
            _Captions.LoadCaption();
        }

        /// <summary>
        /// Call this after OnInit: before then _Action is empty, which makes the form post to the
        /// page's own address, and no captions have been loaded.
        /// </summary>
        public void Render(HtmlTextWriter objTextWriter)
        {
            // An empty view status counts as VIEW for toolbars, lookup and form, so a first load
            // shows the buttons whose STATUS_CODE lists VIEW; VIEW_STATUS_CODE itself stays empty.
            string cStatus = VIEW_STATUS_CODE == "" ? "VIEW" : VIEW_STATUS_CODE;
            objTextWriter.Write("<!DOCTYPE html><html><head><meta charset=\"utf-8\"><title>" + AComponent.E(_Captions.Caption(UID_CODE, "lbl_" + UID_CODE))
                + "</title>" + STYLE + SCRIPT + "</head><body><form method=\"post\" action=\"" + AComponent.E(_Action) + "\">");
            WindowsStatus.Render(objTextWriter);
            // ZZPanels sends the panel state back with the next post, where dbTab.Create loads it
            // again.
            objTextWriter.Write("<input type=\"hidden\" name=\"ZZPanels\" value=\"" + AComponent.E(_Panels.ToString()) + "\"><div class=\"tabs\">");
            foreach (VContexts oTab in _Panels.Tabs)
            {
                objTextWriter.Write("<a href=\"javascript:Tab('" + AComponent.E(oTab["TAB_UID"]) + "')\"" + (oTab["TAB_UID"] == UID_CODE ? " class=\"on\"" : "") + ">"
                    + AComponent.E(_Captions.Caption(UID_CODE, oTab["LABEL_ID"])) + "</a>");
            }
            objTextWriter.Write("</div>");
            foreach (WebBTNS oToolBar in _ToolBars) oToolBar.Render(objTextWriter, cStatus, _Captions);
            objTextWriter.Write("<ul class=\"msg\">");
            foreach (LogisticException oException in Exceptions)
            {
                // The tooltip shows the raw Name and Logistic. The text shows captions: an
                // exception named ITEM_NO gets the caption of lbl_ITEM_NO, then the caption of its
                // Logistic, then Refx as is.
                objTextWriter.Write("<li title=\"" + AComponent.E(oException.Name + " " + oException.Logistic) + "\">"
                    + AComponent.E(_Captions.Caption(UID_CODE, "lbl_" + oException.Name) + ": " + _Captions.Caption(oException.Logistic) + " " + oException.Refx) + "</li>");
            }
            objTextWriter.Write("</ul>");
            if (_Lookup != null)
            {
                _Lookup.Caption = _Captions.Caption(UID_CODE, "lbl_LOOKUP");
                _Lookup.Render(objTextWriter, cStatus, Trans);
            }
            if (_Form != null) _Form.Render(objTextWriter, cStatus, Trans);
            if (_WxfPanel != null && _WxfPanel.IsRender) _WxfPanel.Render(objTextWriter, _Captions);
            objTextWriter.Write("</form></body></html>");
        }
    }
}
