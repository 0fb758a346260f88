/*
 * Builds, fills and renders a web entry screen for one adjustment-detail record, made of a field
 * form, a column lookup box and a paged grid (named "Wxf"). OnInit must run first: it reads the
 * request status, creates the shared StreamContext and hands it to every component, lays out the
 * fixed and custom fields, and registers the form, lookup and grid with the Window. setValue
 * copies control text into the UID08021BE entity, and getValue copies the entity back into the
 * controls and the shared panel store. Render then builds the toolbars, applies the parent-number
 * filter and any lookup filter to the grid, and writes the whole window as HTML.
 */
namespace Ixlelin.UserPanel
{
    using Dot.StreamObject;
    using Ixlelin.Entity;
    using Ixlelin.Framework;
    using Ixlelin.Framework.Business;
    using Ixlelin.Framework.UI;
    using Ixlelin.Framework.Util;
    using System;
    using System.Collections.Generic;
    using System.Web;

    /// <summary>
    /// Holds all per-request screen state in instance fields, so one instance serves one request,
    /// called in the order OnInit, then setValue or getValue, then Render.
    /// </summary>
    public class UID08021BV
    {
        /// <summary>
        /// Replaced in OnInit by the panels that dbTab creates for this UID_CODE; ZZPanels can swap
        /// it too. getValue writes XADJ_NO and XADJ_DT into it under key UID08021B.
        /// </summary>
        private WebPanels objWebPanels = new WebPanels();
        /// <summary>
        /// Passed as the source name to the ZZTrace calls in OnInit and Render.
        /// </summary>
        private const string ZFILE_NAME = "UID08021BV";
        /// <summary>
        /// Handed to the grid as ZZMUKI_EDITION in OnInit.
        /// </summary>
        private const string IXLELIN_EDITION = "MIN";
        private XEventArgs objXEventArgs = new XEventArgs();
        /// <summary>
        /// Receives Trans in OnInit and then decides whether the security and audit captions are
        /// attached to the form.
        /// </summary>
        private ZZDocsPermission _DocsPermission = new ZZDocsPermission();
        /// <summary>
        /// Stays null until OnInit creates it; every fixed, custom and caption field is added to it
        /// before it is handed to the Window.
        /// </summary>
        private XForm oXForm;
        /// <summary>
        /// Created in OnInit from DbName and shared by the toolbar, button, lookup, tab, setting,
        /// custom-field, dependency, form and grid components; Render needs it, so OnInit must have
        /// run.
        /// </summary>
        private StreamContext Trans;
        /// <summary>
        /// Keyed string store for request status. OnInit reads view, event and language keys from
        /// it, setValue checks its IsPostBack entry, and Render writes the view status and stage
        /// back before giving it to the Window.
        /// </summary>
        private XStatus _STATUS_DATA = new XStatus();
        /// <summary>
        /// Its Text is the search text, read and set through ZZLookup and used by Render to filter
        /// the grid.
        /// </summary>
        private WebLookup _WebLookup = new WebLookup();
        /// <summary>
        /// Its Text is the chosen column or column list, read and set through ZZWebOption; OnInit
        /// fills its entries.
        /// </summary>
        private WebOption _WebOption = new WebOption();
        private Window oWindow = new Window();
        private WebBTNS objWebBTNS = new WebBTNS();
        /// <summary>
        /// The paged grid; configured and initialised in OnInit, then filtered and processed in
        /// Render.
        /// </summary>
        private WebCellsPanel _WebCellsPanel = new WebCellsPanel();
        /// <summary>
        /// These captions, from here down to USTAGE_CODE, join the form only when the SECURITY_CODE
        /// access check in OnInit passes, but getValue and Render set their Text in every case.
        /// </summary>
        private WebCaption objADJDTLM_USECURITY_CODE1 = new WebCaption();
        private WebCaption objADJDTLM_USECURITY_CODE2 = new WebCaption();
        private WebCaption objADJDTLM_USECURITY_CODE3 = new WebCaption();
        private WebCaption objADJDTLM_USECURITY_CODE4 = new WebCaption();
        private WebCaption objADJDTLM_USECURITY_CODE5 = new WebCaption();
        private WebCaption objADJDTLM_USECURITY_CODE6 = new WebCaption();
        private WebCaption objADJDTLM_UZADD_DATE = new WebCaption();
        private WebCaption objADJDTLM_UZADD_USER = new WebCaption();
        private WebCaption objADJDTLM_UZCHG_DATE = new WebCaption();
        private WebCaption objADJDTLM_UZCHG_USER = new WebCaption();
        private WebCaption objADJDTLM_USECURITY_RIGHT = new WebCaption();
        private WebCaption objADJDTLM_USTAGE_CODE = new WebCaption();
        /// <summary>
        /// Hidden field added to the form with Index 102002, between the ADJ_NO (102000) and ADJ_DT
        /// (103000) fields.
        /// </summary>
        private WebHideBox objDATA_VFS_UXDIR_CODE = new WebHideBox();
        /// <summary>
        /// Always joins the form through AuthObject, with its text fixed to "UID08021B".
        /// </summary>
        private WebCaption objADJDTLM_XUID_CODE = new WebCaption();
        /// <summary>
        /// Public list handed to the Window just before rendering, so callers can add errors after
        /// OnInit and still have them rendered.
        /// </summary>
        public List<LogisticException> Exceptions = new List<LogisticException>();
        /// <summary>
        /// Collects the controls built from custom-field definitions in OnInit, one per definition
        /// row, in the order they are returned.
        /// </summary>
        private List<AComponent> _ZZCDFElect = new List<AComponent>();
        private string _ATVT_CODE = "";
        /// <summary>
        /// Screen code used as the key for captions, panels, tab, form, toolbar and permission
        /// lookups; OnInit sets it again to the same value.
        /// </summary>
        private string UID_CODE = "UID08021B";
        private string _DbName = "";
        /// <summary>
        /// Read and written only through the DATA_STATUS_CODE property; the toolbars in Render take
        /// the entity's DATA_STATUS_CODE instead.
        /// </summary>
        private string _DATA_STATUS_CODE = "NONE";
        private string _LOGON_LANG = "";
        private string _ZZLiveBlock = "";
        private string _ZZEventOpts = "";
        private string _ZZVIEW_STATUS_CODE = "";
        private string _ZZVIEW_STAGEU_CODE = "";
        private string _ZZEventStatus = "";
        private string _ZZEventStage = "";
        private string _ZZEventArgs = "";
        private string _ZZLOGON_ID = "";

        /// <summary>
        /// Converts between control text and typed entity values in setValue and getValue; OnInit
        /// gives it the live block and Trans.
        /// </summary>
        private XConvert _Convert = new XConvert();
        private ZZCaptions _Captions = new ZZCaptions();
        /// <summary>
        /// The record being shown or edited; the Entity property can replace it, and Render reads
        /// its DATA_STATUS_CODE and PK_DATA.
        /// </summary>
        private UID08021BE _UID08021BEntity = new UID08021BE();
        /// <summary>
        /// Each code field below may be paired with a WebBrowser whose UGET_CODE and ACTIVE_FIELD
        /// are set in OnInit, giving the field a picker.
        /// </summary>
        private WebTextBox objADJDTLM_ADJ_NO = new WebTextBox();
        private WebBrowser objADJDTLM_ADJ_NOBrw = new WebBrowser();
        private WebTextBox objADJDTLM_ADJ_DT = new WebTextBox();
        private WebDigitBox objADJDTLM_SERIAL_NO = new WebDigitBox();
        private WebTextBox objVARIABLE_TRANS_CODE = new WebTextBox();
        private WebTextBox objVARIABLE_WH_CODE = new WebTextBox();
        private WebDateBox objVARIABLE_TRANS_DATE = new WebDateBox();
        private WebTextBox objADJDTLM_ITEM_NO = new WebTextBox();
        private WebBrowser objADJDTLM_ITEM_NOBrw = new WebBrowser();
        private WebTextBox objVARIABLE_ITEM_NAME01 = new WebTextBox();
        private WebTextBox objADJDTLM_UOM_CODE = new WebTextBox();
        private WebBrowser objADJDTLM_UOM_CODEBrw = new WebBrowser();
        private WebTextBox objVARIABLE_ITEM_NAME02 = new WebTextBox();
        private WebTextBox objADJDTLM_TRANS_UDFX1 = new WebTextBox();
        private WebBrowser objADJDTLM_TRANS_UDFX1Brw = new WebBrowser();
        private WebTextBox objADJDTLM_TRANS_UDFX3 = new WebTextBox();
        private WebBrowser objADJDTLM_TRANS_UDFX3Brw = new WebBrowser();
        private WebTextBox objADJDTLM_TRANS_UDFX4 = new WebTextBox();
        private WebBrowser objADJDTLM_TRANS_UDFX4Brw = new WebBrowser();
        private WebFloatBox objADJDTLM_TRANS_QTY = new WebFloatBox();
        private WebFloatBox objADJDTLM_UNIT_PRICE = new WebFloatBox();
        private WebTextBox objADJDTLM_REFX_NO = new WebTextBox();
        private WebTextBox objADJDTLM_REASN_CODE = new WebTextBox();
        private WebBrowser objADJDTLM_REASN_CODEBrw = new WebBrowser();
        private WebMemoBox objADJDTLM_TRANS_RMK = new WebMemoBox();
        /// <summary>
        /// Pulls the current text of every editable control into the entity, converting each to the
        /// entity's type. The USECURITY, audit and stage values are not read back.
        /// </summary>
        public void setValue()
        {
            // ADJ_NO starts from the text box; when the status store's IsPostBack entry is empty
            // and the request holds a non-empty lnk_ADJDTLM_ADJ_NO, that request value wins. For
            // example, with an empty box and lnk_ADJDTLM_ADJ_NO=A001, ADJ_NO becomes A001.
            this._UID08021BEntity.ADJ_NO = this._Convert.ToString(this.objADJDTLM_ADJ_NO.Text);
            if (this._STATUS_DATA["IsPostBack"] == "")
            {
                if (ZZGeneral.XRequest("lnk_ADJDTLM_ADJ_NO") != "")
                {
                    this._UID08021BEntity.ADJ_NO = ZZGeneral.XRequest("lnk_ADJDTLM_ADJ_NO");
                }
            }
            // ADJ_DT follows the same rule, with lnk_ADJDTLM_ADJ_DT as the request override.
            this._UID08021BEntity.ADJ_DT = this._Convert.ToString(this.objADJDTLM_ADJ_DT.Text);
            if (this._STATUS_DATA["IsPostBack"] == "")
            {
                if (ZZGeneral.XRequest("lnk_ADJDTLM_ADJ_DT") != "")
                {
                    this._UID08021BEntity.ADJ_DT = ZZGeneral.XRequest("lnk_ADJDTLM_ADJ_DT");
                }
            }
            // The serial number is converted to an integer, the transaction date to a DateTime,
            // and quantity and price to decimals; the rest stay strings.
            this._UID08021BEntity.SERIAL_NO = this._Convert.ToInt(this.objADJDTLM_SERIAL_NO.Text);
            this._UID08021BEntity.TRANS_CODE = this._Convert.ToString(this.objVARIABLE_TRANS_CODE.Text);
            this._UID08021BEntity.WH_CODE = this._Convert.ToString(this.objVARIABLE_WH_CODE.Text);
            this._UID08021BEntity.TRANS_DATE = this._Convert.ToDateTime(this.objVARIABLE_TRANS_DATE.Text);
            this._UID08021BEntity.ITEM_NO = this._Convert.ToString(this.objADJDTLM_ITEM_NO.Text);
            this._UID08021BEntity.ITEM_NAME01 = this._Convert.ToString(this.objVARIABLE_ITEM_NAME01.Text);
            this._UID08021BEntity.UOM_CODE = this._Convert.ToString(this.objADJDTLM_UOM_CODE.Text);
            this._UID08021BEntity.ITEM_NAME02 = this._Convert.ToString(this.objVARIABLE_ITEM_NAME02.Text);
            this._UID08021BEntity.TRANS_UDFX1 = this._Convert.ToString(this.objADJDTLM_TRANS_UDFX1.Text);
            this._UID08021BEntity.TRANS_UDFX3 = this._Convert.ToString(this.objADJDTLM_TRANS_UDFX3.Text);
            this._UID08021BEntity.TRANS_UDFX4 = this._Convert.ToString(this.objADJDTLM_TRANS_UDFX4.Text);
            this._UID08021BEntity.TRANS_QTY = this._Convert.ToDecimal(this.objADJDTLM_TRANS_QTY.Text);
            this._UID08021BEntity.UNIT_PRICE = this._Convert.ToDecimal(this.objADJDTLM_UNIT_PRICE.Text);
            this._UID08021BEntity.REFX_NO = this._Convert.ToString(this.objADJDTLM_REFX_NO.Text);
            this._UID08021BEntity.REASN_CODE = this._Convert.ToString(this.objADJDTLM_REASN_CODE.Text);
            this._UID08021BEntity.TRANS_RMK = this._Convert.ToString(this.objADJDTLM_TRANS_RMK.Text);
        }

        /// <summary>
        /// Writes the entity into the controls, which is the reverse of setValue, and also
        /// publishes the two key values to the shared panel store.
        /// </summary>
        public void getValue()
        {
            // Stores ADJ_NO and ADJ_DT in the panel store under screen key UID08021B, so that
            // other panels sharing objWebPanels can read them.
            this.objWebPanels["UID08021B", "XADJ_NO"] = this._Convert.ToString(this._UID08021BEntity.ADJ_NO);
            this.objWebPanels["UID08021B", "XADJ_DT"] = this._Convert.ToString(this._UID08021BEntity.ADJ_DT);
            this.objADJDTLM_ADJ_NO.Text = this._Convert.ToString(this._UID08021BEntity.ADJ_NO);
            this.objADJDTLM_ADJ_DT.Text = this._Convert.ToString(this._UID08021BEntity.ADJ_DT);
            this.objADJDTLM_SERIAL_NO.Text = this._Convert.ToString(this._UID08021BEntity.SERIAL_NO);
            this.objVARIABLE_TRANS_CODE.Text = this._Convert.ToString(this._UID08021BEntity.TRANS_CODE);
            this.objVARIABLE_WH_CODE.Text = this._Convert.ToString(this._UID08021BEntity.WH_CODE);
            this.objVARIABLE_TRANS_DATE.Text = this._Convert.ToString(this._UID08021BEntity.TRANS_DATE);
            this.objADJDTLM_ITEM_NO.Text = this._Convert.ToString(this._UID08021BEntity.ITEM_NO);
            this.objVARIABLE_ITEM_NAME01.Text = this._Convert.ToString(this._UID08021BEntity.ITEM_NAME01);
            this.objADJDTLM_UOM_CODE.Text = this._Convert.ToString(this._UID08021BEntity.UOM_CODE);
            this.objVARIABLE_ITEM_NAME02.Text = this._Convert.ToString(this._UID08021BEntity.ITEM_NAME02);
            this.objADJDTLM_TRANS_UDFX1.Text = this._Convert.ToString(this._UID08021BEntity.TRANS_UDFX1);
            this.objADJDTLM_TRANS_UDFX3.Text = this._Convert.ToString(this._UID08021BEntity.TRANS_UDFX3);
            this.objADJDTLM_TRANS_UDFX4.Text = this._Convert.ToString(this._UID08021BEntity.TRANS_UDFX4);
            this.objADJDTLM_TRANS_QTY.Text = this._Convert.ToString(this._UID08021BEntity.TRANS_QTY);
            this.objADJDTLM_UNIT_PRICE.Text = this._Convert.ToString(this._UID08021BEntity.UNIT_PRICE);
            this.objADJDTLM_REFX_NO.Text = this._Convert.ToString(this._UID08021BEntity.REFX_NO);
            this.objADJDTLM_REASN_CODE.Text = this._Convert.ToString(this._UID08021BEntity.REASN_CODE);
            this.objADJDTLM_TRANS_RMK.Text = this._Convert.ToString(this._UID08021BEntity.TRANS_RMK);
            // The security and audit captions take the entity strings directly, without _Convert;
            // only USECURITY_RIGHT needs ToString.
            this.objADJDTLM_USECURITY_CODE1.Text = this._UID08021BEntity.USECURITY_CODE1;
            this.objADJDTLM_USECURITY_CODE2.Text = this._UID08021BEntity.USECURITY_CODE2;
            this.objADJDTLM_USECURITY_CODE3.Text = this._UID08021BEntity.USECURITY_CODE3;
            this.objADJDTLM_USECURITY_CODE4.Text = this._UID08021BEntity.USECURITY_CODE4;
            this.objADJDTLM_USECURITY_CODE5.Text = this._UID08021BEntity.USECURITY_CODE5;
            this.objADJDTLM_USECURITY_CODE6.Text = this._UID08021BEntity.USECURITY_CODE6;
            this.objADJDTLM_USECURITY_RIGHT.Text = this._UID08021BEntity.USECURITY_RIGHT.ToString();
            this.objADJDTLM_UZADD_DATE.Text = this._UID08021BEntity.UZADD_DATE;
            this.objADJDTLM_UZADD_USER.Text = this._UID08021BEntity.UZADD_USER;
            this.objADJDTLM_UZCHG_DATE.Text = this._UID08021BEntity.UZCHG_DATE;
            this.objADJDTLM_UZCHG_USER.Text = this._UID08021BEntity.UZCHG_USER;
        }

        /// <summary>
        /// Sets up the whole screen for one request. The order matters: status is read first, then
        /// Trans is created, then the live-block user and language are fetched, captions are
        /// loaded, and only after that are the fields, custom fields, dependencies and grid added
        /// to the Window, whose own OnInit runs last.
        /// </summary>
        public void OnInit(HttpContext objHttpContext)
        {
            UID_CODE = "UID08021B";
            // DbName must be set before Trans, the live manager, captions, the form and the grid
            // are given it below.
            DbName = ZZGeneral.DbName();
            _STATUS_DATA.OnInit(objHttpContext);
            // Puts this screen's UI code and query code into the status store before any value is
            // copied out of it.
            _STATUS_DATA["ZZXUID_CODE"] = UID_CODE;
            _STATUS_DATA["ZZUSQL_CODE"] = "QID08021B";
            // Copies the event, view and language values from the status store into this object's
            // properties; Render later writes the view status and stage back.
            ZZEventOpts = _STATUS_DATA["ZZEventOpts"];
            ZZLiveBlock = _STATUS_DATA["ZZLiveBlock"];
            LOGON_LANG = _STATUS_DATA["LOGON_LANG"];
            ZZEventStatus = _STATUS_DATA["ZZEventStatus"];
            ZZEventStage = _STATUS_DATA["ZZEventStage"];
            ZZEventArgs = _STATUS_DATA["ZZEventArgs"];
            ZZVIEW_STATUS_CODE = _STATUS_DATA["ZZVIEW_STATUS_CODE"];
            ZZVIEW_STAGEU_CODE = _STATUS_DATA["ZZVIEW_STAGEU_CODE"];

            // Every component below that takes Trans relies on this one connection object being
            // created here first.
            Trans = new StreamContext(this.DbName);

            ZZTrace.Debug(ZFILE_NAME, "...123456...---" + ZZLiveBlock);

            // Shared live-session manager; DbName is set on it before it is indexed by the live
            // block.
            XLiveManagement oLiveManagement = XLiveManagement.getInstance();
            oLiveManagement.DbName = DbName;

            // The logon id comes from the session entry keyed by ZZLiveBlock and later drives the
            // SECURITY_CODE access check.
            ZZLOGON_ID = oLiveManagement[ZZLiveBlock].getValue("LOGON_ID");

            // The language from the status store is kept; only when it is empty is the live
            // session's LOGON_LANG used instead.
            if (LOGON_LANG == "")
            {
                LOGON_LANG = oLiveManagement[ZZLiveBlock].getValue("LOGON_LANG");
            }

            _Convert.ZZLiveBlock = ZZLiveBlock;
            _Convert.Trans = this.Trans;

            _Captions = new ZZCaptions();
            _Captions.DbName = DbName;

            _DocsPermission.Trans = this.Trans;


            // dbTab builds the panel set for this UI code, and that set replaces objWebPanels, so
            // values set on the old one before this point are lost.
            dbTab oTab = new dbTab();
            oTab.UID_CODE = UID_CODE;
            oTab.Trans = Trans;
            oTab.Create();

            objWebPanels = oTab.Panels;
            oWindow.AddPanels(objWebPanels);

            oWindow.Trans = Trans;

            oWindow.ZZLiveBlock = ZZLiveBlock;
            oWindow.LOGON_LANG = LOGON_LANG;

            ZZSetting oZZSetting = new ZZSetting();
            oZZSetting.Trans = Trans;


            // Captions must be loaded before the first Caption call below, because the lookup
            // entries and field labels all come from it.
            _Captions.LoadCaption();


            // The lookup column selector starts in VIEW status.
            _WebOption.Name = "Txt_Quick_Field";
            _WebOption.STATUS_CODE = "VIEW";
            _WebOption.VIEW_STATUS_CODE = "VIEW";

            // Reads the ZZLOOKUP_ANY_COLUMN setting as a boolean.
            bool AnyColumn = oZZSetting.getBoolean("ZZLOOKUP_ANY_COLUMN", "YES");

            // When the setting is on, the any-column entry is added first and the selector's
            // STATUS_CODE and VIEW_STAGEU_CODE become HIDDEN; its VIEW_STATUS_CODE stays VIEW.
            if (AnyColumn)
            {
                _WebOption.Add("ZZLOOKUP_ANY_COLUMN", _Captions.Caption(UID_CODE, "lbl_ZZLOOKUP_ANY_COLUMN"));
                _WebOption.STATUS_CODE = "HIDDEN";
                _WebOption.VIEW_STAGEU_CODE = "HIDDEN";
            }

            // These ten columns match the list Render joins for an any-column search; a column
            // added here should also be added there.
            _WebOption.Add("ADJDTLM.ADJ_NO", _Captions.Caption(UID_CODE, "lbl_ADJ_NO"));
            _WebOption.Add("ADJDTLM.ADJ_DT", _Captions.Caption(UID_CODE, "lbl_ADJ_DT"));
            _WebOption.Add("ADJDTLM.ITEM_NO", _Captions.Caption(UID_CODE, "lbl_ITEM_NO"));
            _WebOption.Add("ADJDTLM.UOM_CODE", _Captions.Caption(UID_CODE, "lbl_UOM_CODE"));
            _WebOption.Add("ADJDTLM.TRANS_UDFX1", _Captions.Caption(UID_CODE, "lbl_TRANS_UDFX1"));
            _WebOption.Add("ADJDTLM.TRANS_UDFX3", _Captions.Caption(UID_CODE, "lbl_TRANS_UDFX3"));
            _WebOption.Add("ADJDTLM.TRANS_UDFX4", _Captions.Caption(UID_CODE, "lbl_TRANS_UDFX4"));
            _WebOption.Add("ADJDTLM.REFX_NO", _Captions.Caption(UID_CODE, "lbl_REFX_NO"));
            _WebOption.Add("ADJDTLM.REASN_CODE", _Captions.Caption(UID_CODE, "lbl_REASN_CODE"));
            _WebOption.Add("ADJDTLM.TRANS_RMK", _Captions.Caption(UID_CODE, "lbl_TRANS_RMK"));


            // The lookup box uses query code QDD08021B and gets the column selector, so it can
            // pass the chosen column or columns on.
            _WebLookup.UGET_CODE = "QDD08021B";
            _WebLookup.Trans = this.Trans;
            _WebLookup.DbName = DbName;

            _WebLookup.XWebOption = _WebOption;

            oWindow.AddLookUp(_WebLookup);


            XOption oXOption = new XOption();
            oXOption.UID_CODE = UID_CODE;
            oXOption.Trans = Trans;

            XDepend oXDepend = new XDepend();
            oXDepend.UID_CODE = UID_CODE;
            oXDepend.Trans = this.Trans;

            ZZCDF oXCDF = new ZZCDF();
            oXCDF.UID_CODE = UID_CODE;
            oXCDF.Trans = Trans;

            // The form gets DbName but no Trans.
            oXForm = new XForm();
            oXForm.UID_CODE = UID_CODE;
            oXForm.DbName = DbName;

            // Every fixed field sets the same group of properties. Name is the HTML id that the
            // RefreshData calls reference; Length is the input width; Decimal_Point gives the
            // decimals; STATUS_CODE is "", HIDDEN or a comma list of statuses; Index values rise
            // by 1000 from 102000 to 122000; NEW_LINE and NEW_CELL set the layout.
            objADJDTLM_ADJ_NO.Name = "Txt_ADJDTLM_ADJ_NO";
            objADJDTLM_ADJ_NO.OnBlurEvents = "";
            objADJDTLM_ADJ_NO.Length = 12;
            objADJDTLM_ADJ_NO.Height = 0;
            objADJDTLM_ADJ_NO.Decimal_Point = 0;
            objADJDTLM_ADJ_NO.STATUS_CODE = "";
            objADJDTLM_ADJ_NO.Compulsory = true;
            objADJDTLM_ADJ_NO.Caption = _Captions.Caption(UID_CODE, "lbl_ADJ_NO");
            objADJDTLM_ADJ_NO.COLSPAN = 1;
            objADJDTLM_ADJ_NO.ROWSPAN = 1;
            objADJDTLM_ADJ_NO.Index = 102000;
            objADJDTLM_ADJ_NO.NEW_LINE = true;
            objADJDTLM_ADJ_NO.NEW_CELL = true;
            objADJDTLM_ADJ_NO.LINE_REVEAL = false;
            oXForm.AddObject(objADJDTLM_ADJ_NO);

            // The browser is attached to the text box and then configured, with UGET_CODE naming
            // its query and ACTIVE_FIELD naming the table column it returns.
            objADJDTLM_ADJ_NO.Browser = objADJDTLM_ADJ_NOBrw;

            objADJDTLM_ADJ_NOBrw.UGET_CODE = "UGET0153A";
            objADJDTLM_ADJ_NOBrw.Data_Viewer = "";
            objADJDTLM_ADJ_NOBrw.ACTIVE_FIELD = "ADJHDTM.ADJ_NO";

            objADJDTLM_ADJ_NO.OnBlurEvents = "RefreshData('UGET0153A','XREF','Txt_ADJDTLM_ADJ_NO');";
            objADJDTLM_ADJ_NO.OnBlurEvents = "RefreshData('UGET0154A','VIEW','Txt_ADJDTLM_ADJ_NO');";
            // The text box's UGET_CODE is the same query code as its browser's.
            objADJDTLM_ADJ_NO.UGET_CODE = "UGET0153A";
            objADJDTLM_ADJ_DT.Name = "Txt_ADJDTLM_ADJ_DT";
            objADJDTLM_ADJ_DT.OnBlurEvents = "";
            objADJDTLM_ADJ_DT.Length = 16;
            objADJDTLM_ADJ_DT.Height = 0;
            objADJDTLM_ADJ_DT.Decimal_Point = 0;
            // ADJ_DT is HIDDEN and not compulsory, yet setValue and getValue still carry it and
            // the request override can fill it.
            objADJDTLM_ADJ_DT.STATUS_CODE = "HIDDEN";
            objADJDTLM_ADJ_DT.Compulsory = false;
            objADJDTLM_ADJ_DT.Caption = _Captions.Caption(UID_CODE, "lbl_ADJ_DT");
            objADJDTLM_ADJ_DT.COLSPAN = 1;
            objADJDTLM_ADJ_DT.ROWSPAN = 1;
            objADJDTLM_ADJ_DT.Index = 103000;
            objADJDTLM_ADJ_DT.NEW_LINE = true;
            objADJDTLM_ADJ_DT.NEW_CELL = true;
            objADJDTLM_ADJ_DT.LINE_REVEAL = false;
            oXForm.AddObject(objADJDTLM_ADJ_DT);

            // A digit box five wide holds the serial number, which setValue turns into an int.
            objADJDTLM_SERIAL_NO.Name = "Txt_ADJDTLM_SERIAL_NO";
            objADJDTLM_SERIAL_NO.OnBlurEvents = "";
            objADJDTLM_SERIAL_NO.Length = 5;
            objADJDTLM_SERIAL_NO.Height = 0;
            objADJDTLM_SERIAL_NO.Decimal_Point = 0;
            objADJDTLM_SERIAL_NO.STATUS_CODE = "";
            objADJDTLM_SERIAL_NO.Compulsory = false;
            objADJDTLM_SERIAL_NO.Caption = _Captions.Caption(UID_CODE, "lbl_SERIAL_NO");
            objADJDTLM_SERIAL_NO.COLSPAN = 1;
            objADJDTLM_SERIAL_NO.ROWSPAN = 1;
            objADJDTLM_SERIAL_NO.Index = 104000;
            objADJDTLM_SERIAL_NO.NEW_LINE = false;
            objADJDTLM_SERIAL_NO.NEW_CELL = true;
            objADJDTLM_SERIAL_NO.LINE_REVEAL = false;
            oXForm.AddObject(objADJDTLM_SERIAL_NO);

            objVARIABLE_TRANS_CODE.Name = "Txt_VARIABLE_TRANS_CODE";
            objVARIABLE_TRANS_CODE.OnBlurEvents = "";
            objVARIABLE_TRANS_CODE.Length = 10;
            objVARIABLE_TRANS_CODE.Height = 0;
            objVARIABLE_TRANS_CODE.Decimal_Point = 0;
            objVARIABLE_TRANS_CODE.STATUS_CODE = "";
            objVARIABLE_TRANS_CODE.Compulsory = false;
            objVARIABLE_TRANS_CODE.Caption = _Captions.Caption(UID_CODE, "lbl_TRANS_CODE");
            objVARIABLE_TRANS_CODE.COLSPAN = 1;
            objVARIABLE_TRANS_CODE.ROWSPAN = 1;
            objVARIABLE_TRANS_CODE.Index = 108000;
            objVARIABLE_TRANS_CODE.NEW_LINE = true;
            objVARIABLE_TRANS_CODE.NEW_CELL = true;
            objVARIABLE_TRANS_CODE.LINE_REVEAL = false;
            oXForm.AddObject(objVARIABLE_TRANS_CODE);

            objVARIABLE_WH_CODE.Name = "Txt_VARIABLE_WH_CODE";
            objVARIABLE_WH_CODE.OnBlurEvents = "";
            objVARIABLE_WH_CODE.Length = 10;
            objVARIABLE_WH_CODE.Height = 0;
            objVARIABLE_WH_CODE.Decimal_Point = 0;
            objVARIABLE_WH_CODE.STATUS_CODE = "";
            objVARIABLE_WH_CODE.Compulsory = false;
            objVARIABLE_WH_CODE.Caption = _Captions.Caption(UID_CODE, "lbl_WH_CODE");
            objVARIABLE_WH_CODE.COLSPAN = 1;
            objVARIABLE_WH_CODE.ROWSPAN = 1;
            objVARIABLE_WH_CODE.Index = 109000;
            objVARIABLE_WH_CODE.NEW_LINE = false;
            objVARIABLE_WH_CODE.NEW_CELL = true;
            objVARIABLE_WH_CODE.LINE_REVEAL = false;
            oXForm.AddObject(objVARIABLE_WH_CODE);

            objVARIABLE_TRANS_DATE.Name = "Txt_VARIABLE_TRANS_DATE";
            objVARIABLE_TRANS_DATE.OnBlurEvents = "";
            objVARIABLE_TRANS_DATE.Length = 10;
            objVARIABLE_TRANS_DATE.Height = 0;
            objVARIABLE_TRANS_DATE.Decimal_Point = 0;
            objVARIABLE_TRANS_DATE.STATUS_CODE = "";
            objVARIABLE_TRANS_DATE.Compulsory = false;
            objVARIABLE_TRANS_DATE.Caption = _Captions.Caption(UID_CODE, "lbl_TRANS_DATE");
            objVARIABLE_TRANS_DATE.COLSPAN = 1;
            objVARIABLE_TRANS_DATE.ROWSPAN = 1;
            objVARIABLE_TRANS_DATE.Index = 110000;
            objVARIABLE_TRANS_DATE.NEW_LINE = false;
            objVARIABLE_TRANS_DATE.NEW_CELL = true;
            objVARIABLE_TRANS_DATE.LINE_REVEAL = false;
            // Only the date box also sets a Title, taken from the general lbl_Date_Column_Title
            // caption rather than a screen-specific one.
            objVARIABLE_TRANS_DATE.Title = _Captions.Caption("lbl_Date_Column_Title");
            oXForm.AddObject(objVARIABLE_TRANS_DATE);

            objADJDTLM_ITEM_NO.Name = "Txt_ADJDTLM_ITEM_NO";
            objADJDTLM_ITEM_NO.OnBlurEvents = "";
            objADJDTLM_ITEM_NO.Length = 18;
            objADJDTLM_ITEM_NO.Height = 0;
            objADJDTLM_ITEM_NO.Decimal_Point = 0;
            // ITEM_NO is compulsory, carries status list "ADDNEW,UPDATE", and is the only fixed
            // field with LINE_REVEAL set true.
            objADJDTLM_ITEM_NO.STATUS_CODE = "ADDNEW,UPDATE";
            objADJDTLM_ITEM_NO.Compulsory = true;
            objADJDTLM_ITEM_NO.Caption = _Captions.Caption(UID_CODE, "lbl_ITEM_NO");
            objADJDTLM_ITEM_NO.COLSPAN = 1;
            objADJDTLM_ITEM_NO.ROWSPAN = 1;
            objADJDTLM_ITEM_NO.Index = 111000;
            objADJDTLM_ITEM_NO.NEW_LINE = true;
            objADJDTLM_ITEM_NO.NEW_CELL = true;
            objADJDTLM_ITEM_NO.LINE_REVEAL = true;
            oXForm.AddObject(objADJDTLM_ITEM_NO);

            objADJDTLM_ITEM_NO.Browser = objADJDTLM_ITEM_NOBrw;

            objADJDTLM_ITEM_NOBrw.UGET_CODE = "BXD20054A";
            objADJDTLM_ITEM_NOBrw.Data_Viewer = "";
            objADJDTLM_ITEM_NOBrw.ACTIVE_FIELD = "PARTBLM.ITEM_NO";

            objADJDTLM_ITEM_NO.OnBlurEvents = "RefreshData('BXD20054A','XREF','Txt_ADJDTLM_ITEM_NO');";
            objADJDTLM_ITEM_NO.OnBlurEvents = "RefreshData('BXD20054A','VIEW','Txt_ADJDTLM_ITEM_NO');";
            objADJDTLM_ITEM_NO.UGET_CODE = "BXD20054A";
            objVARIABLE_ITEM_NAME01.Name = "Txt_VARIABLE_ITEM_NAME01";
            objVARIABLE_ITEM_NAME01.OnBlurEvents = "";
            objVARIABLE_ITEM_NAME01.Length = 40;
            objVARIABLE_ITEM_NAME01.Height = 0;
            objVARIABLE_ITEM_NAME01.Decimal_Point = 0;
            objVARIABLE_ITEM_NAME01.STATUS_CODE = "";
            objVARIABLE_ITEM_NAME01.Compulsory = false;
            objVARIABLE_ITEM_NAME01.Caption = _Captions.Caption(UID_CODE, "lbl_ITEM_NAME01");
            // The item name boxes span four columns and follow on the same line as the field
            // before them, since NEW_LINE is false.
            objVARIABLE_ITEM_NAME01.COLSPAN = 4;
            objVARIABLE_ITEM_NAME01.ROWSPAN = 1;
            objVARIABLE_ITEM_NAME01.Index = 112000;
            objVARIABLE_ITEM_NAME01.NEW_LINE = false;
            objVARIABLE_ITEM_NAME01.NEW_CELL = true;
            objVARIABLE_ITEM_NAME01.LINE_REVEAL = false;
            oXForm.AddObject(objVARIABLE_ITEM_NAME01);

            // UOM_CODE is compulsory, and its blur triggers only an XREF refresh against the
            // UOM_CODE query.
            objADJDTLM_UOM_CODE.Name = "Txt_ADJDTLM_UOM_CODE";
            objADJDTLM_UOM_CODE.OnBlurEvents = "";
            objADJDTLM_UOM_CODE.Length = 6;
            objADJDTLM_UOM_CODE.Height = 0;
            objADJDTLM_UOM_CODE.Decimal_Point = 0;
            objADJDTLM_UOM_CODE.STATUS_CODE = "";
            objADJDTLM_UOM_CODE.Compulsory = true;
            objADJDTLM_UOM_CODE.Caption = _Captions.Caption(UID_CODE, "lbl_UOM_CODE");
            objADJDTLM_UOM_CODE.COLSPAN = 1;
            objADJDTLM_UOM_CODE.ROWSPAN = 1;
            objADJDTLM_UOM_CODE.Index = 113000;
            objADJDTLM_UOM_CODE.NEW_LINE = true;
            objADJDTLM_UOM_CODE.NEW_CELL = true;
            objADJDTLM_UOM_CODE.LINE_REVEAL = false;
            oXForm.AddObject(objADJDTLM_UOM_CODE);

            objADJDTLM_UOM_CODE.Browser = objADJDTLM_UOM_CODEBrw;

            objADJDTLM_UOM_CODEBrw.UGET_CODE = "UOM_CODE";
            objADJDTLM_UOM_CODEBrw.Data_Viewer = "";
            objADJDTLM_UOM_CODEBrw.ACTIVE_FIELD = "UOMTBLM.UOM_CODE";

            objADJDTLM_UOM_CODE.OnBlurEvents = "RefreshData('UOM_CODE','XREF','Txt_ADJDTLM_UOM_CODE');";
            objADJDTLM_UOM_CODE.UGET_CODE = "UOM_CODE";
            objVARIABLE_ITEM_NAME02.Name = "Txt_VARIABLE_ITEM_NAME02";
            objVARIABLE_ITEM_NAME02.OnBlurEvents = "";
            objVARIABLE_ITEM_NAME02.Length = 40;
            objVARIABLE_ITEM_NAME02.Height = 0;
            objVARIABLE_ITEM_NAME02.Decimal_Point = 0;
            objVARIABLE_ITEM_NAME02.STATUS_CODE = "";
            objVARIABLE_ITEM_NAME02.Compulsory = false;
            objVARIABLE_ITEM_NAME02.Caption = _Captions.Caption(UID_CODE, "lbl_ITEM_NAME02");
            objVARIABLE_ITEM_NAME02.COLSPAN = 4;
            objVARIABLE_ITEM_NAME02.ROWSPAN = 1;
            objVARIABLE_ITEM_NAME02.Index = 114000;
            objVARIABLE_ITEM_NAME02.NEW_LINE = false;
            objVARIABLE_ITEM_NAME02.NEW_CELL = true;
            objVARIABLE_ITEM_NAME02.LINE_REVEAL = false;
            oXForm.AddObject(objVARIABLE_ITEM_NAME02);

            // Three user-defined code fields follow, each with its own picker and an XREF blur
            // refresh: UDFX1 against location codes, UDFX3 against colour codes and UDFX4 against
            // size codes.
            objADJDTLM_TRANS_UDFX1.Name = "Txt_ADJDTLM_TRANS_UDFX1";
            objADJDTLM_TRANS_UDFX1.OnBlurEvents = "";
            objADJDTLM_TRANS_UDFX1.Length = 12;
            objADJDTLM_TRANS_UDFX1.Height = 0;
            objADJDTLM_TRANS_UDFX1.Decimal_Point = 0;
            objADJDTLM_TRANS_UDFX1.STATUS_CODE = "ADDNEW,UPDATE";
            objADJDTLM_TRANS_UDFX1.Compulsory = false;
            objADJDTLM_TRANS_UDFX1.Caption = _Captions.Caption(UID_CODE, "lbl_TRANS_UDFX1");
            objADJDTLM_TRANS_UDFX1.COLSPAN = 1;
            objADJDTLM_TRANS_UDFX1.ROWSPAN = 1;
            objADJDTLM_TRANS_UDFX1.Index = 115000;
            objADJDTLM_TRANS_UDFX1.NEW_LINE = true;
            objADJDTLM_TRANS_UDFX1.NEW_CELL = true;
            objADJDTLM_TRANS_UDFX1.LINE_REVEAL = false;
            oXForm.AddObject(objADJDTLM_TRANS_UDFX1);

            objADJDTLM_TRANS_UDFX1.Browser = objADJDTLM_TRANS_UDFX1Brw;

            objADJDTLM_TRANS_UDFX1Brw.UGET_CODE = "BXD20101A";
            objADJDTLM_TRANS_UDFX1Brw.Data_Viewer = "";
            objADJDTLM_TRANS_UDFX1Brw.ACTIVE_FIELD = "WHLOCTM.LOC_CODE";

            objADJDTLM_TRANS_UDFX1.OnBlurEvents = "RefreshData('BXD20101A','XREF','Txt_ADJDTLM_TRANS_UDFX1');";
            objADJDTLM_TRANS_UDFX1.UGET_CODE = "BXD20101A";
            objADJDTLM_TRANS_UDFX3.Name = "Txt_ADJDTLM_TRANS_UDFX3";
            objADJDTLM_TRANS_UDFX3.OnBlurEvents = "";
            objADJDTLM_TRANS_UDFX3.Length = 12;
            objADJDTLM_TRANS_UDFX3.Height = 0;
            objADJDTLM_TRANS_UDFX3.Decimal_Point = 0;
            objADJDTLM_TRANS_UDFX3.STATUS_CODE = "ADDNEW,UPDATE";
            objADJDTLM_TRANS_UDFX3.Compulsory = false;
            objADJDTLM_TRANS_UDFX3.Caption = _Captions.Caption(UID_CODE, "lbl_TRANS_UDFX3");
            objADJDTLM_TRANS_UDFX3.COLSPAN = 1;
            objADJDTLM_TRANS_UDFX3.ROWSPAN = 1;
            objADJDTLM_TRANS_UDFX3.Index = 116000;
            objADJDTLM_TRANS_UDFX3.NEW_LINE = false;
            objADJDTLM_TRANS_UDFX3.NEW_CELL = true;
            objADJDTLM_TRANS_UDFX3.LINE_REVEAL = false;
            oXForm.AddObject(objADJDTLM_TRANS_UDFX3);

            objADJDTLM_TRANS_UDFX3.Browser = objADJDTLM_TRANS_UDFX3Brw;

            objADJDTLM_TRANS_UDFX3Brw.UGET_CODE = "COLOR_CODE";
            objADJDTLM_TRANS_UDFX3Brw.Data_Viewer = "";
            objADJDTLM_TRANS_UDFX3Brw.ACTIVE_FIELD = "COLORTM.COLOR_CODE";

            objADJDTLM_TRANS_UDFX3.OnBlurEvents = "RefreshData('COLOR_CODE','XREF','Txt_ADJDTLM_TRANS_UDFX3');";
            objADJDTLM_TRANS_UDFX3.UGET_CODE = "COLOR_CODE";
            objADJDTLM_TRANS_UDFX4.Name = "Txt_ADJDTLM_TRANS_UDFX4";
            objADJDTLM_TRANS_UDFX4.OnBlurEvents = "";
            objADJDTLM_TRANS_UDFX4.Length = 12;
            objADJDTLM_TRANS_UDFX4.Height = 0;
            objADJDTLM_TRANS_UDFX4.Decimal_Point = 0;
            objADJDTLM_TRANS_UDFX4.STATUS_CODE = "ADDNEW,UPDATE";
            objADJDTLM_TRANS_UDFX4.Compulsory = false;
            objADJDTLM_TRANS_UDFX4.Caption = _Captions.Caption(UID_CODE, "lbl_TRANS_UDFX4");
            objADJDTLM_TRANS_UDFX4.COLSPAN = 1;
            objADJDTLM_TRANS_UDFX4.ROWSPAN = 1;
            objADJDTLM_TRANS_UDFX4.Index = 117000;
            objADJDTLM_TRANS_UDFX4.NEW_LINE = false;
            objADJDTLM_TRANS_UDFX4.NEW_CELL = true;
            objADJDTLM_TRANS_UDFX4.LINE_REVEAL = false;
            oXForm.AddObject(objADJDTLM_TRANS_UDFX4);

            objADJDTLM_TRANS_UDFX4.Browser = objADJDTLM_TRANS_UDFX4Brw;

            objADJDTLM_TRANS_UDFX4Brw.UGET_CODE = "SIZE_CODE";
            objADJDTLM_TRANS_UDFX4Brw.Data_Viewer = "";
            objADJDTLM_TRANS_UDFX4Brw.ACTIVE_FIELD = "SIZECDM.SIZE_CODE";

            objADJDTLM_TRANS_UDFX4.OnBlurEvents = "RefreshData('SIZE_CODE','XREF','Txt_ADJDTLM_TRANS_UDFX4');";
            objADJDTLM_TRANS_UDFX4.UGET_CODE = "SIZE_CODE";
            objADJDTLM_TRANS_QTY.Name = "Txt_ADJDTLM_TRANS_QTY";
            objADJDTLM_TRANS_QTY.OnBlurEvents = "";
            objADJDTLM_TRANS_QTY.Length = 12;
            objADJDTLM_TRANS_QTY.Height = 0;
            // The quantity allows 2 decimals and is compulsory; the unit price below allows 4 and
            // is optional.
            objADJDTLM_TRANS_QTY.Decimal_Point = 2;
            objADJDTLM_TRANS_QTY.STATUS_CODE = "ADDNEW,UPDATE";
            objADJDTLM_TRANS_QTY.Compulsory = true;
            objADJDTLM_TRANS_QTY.Caption = _Captions.Caption(UID_CODE, "lbl_TRANS_QTY");
            objADJDTLM_TRANS_QTY.COLSPAN = 1;
            objADJDTLM_TRANS_QTY.ROWSPAN = 1;
            objADJDTLM_TRANS_QTY.Index = 118000;
            objADJDTLM_TRANS_QTY.NEW_LINE = true;
            objADJDTLM_TRANS_QTY.NEW_CELL = true;
            objADJDTLM_TRANS_QTY.LINE_REVEAL = false;
            oXForm.AddObject(objADJDTLM_TRANS_QTY);

            objADJDTLM_UNIT_PRICE.Name = "Txt_ADJDTLM_UNIT_PRICE";
            objADJDTLM_UNIT_PRICE.OnBlurEvents = "";
            objADJDTLM_UNIT_PRICE.Length = 18;
            objADJDTLM_UNIT_PRICE.Height = 0;
            objADJDTLM_UNIT_PRICE.Decimal_Point = 4;
            objADJDTLM_UNIT_PRICE.STATUS_CODE = "ADDNEW,UPDATE";
            objADJDTLM_UNIT_PRICE.Compulsory = false;
            objADJDTLM_UNIT_PRICE.Caption = _Captions.Caption(UID_CODE, "lbl_UNIT_PRICE");
            objADJDTLM_UNIT_PRICE.COLSPAN = 1;
            objADJDTLM_UNIT_PRICE.ROWSPAN = 1;
            objADJDTLM_UNIT_PRICE.Index = 119000;
            objADJDTLM_UNIT_PRICE.NEW_LINE = false;
            objADJDTLM_UNIT_PRICE.NEW_CELL = true;
            objADJDTLM_UNIT_PRICE.LINE_REVEAL = false;
            oXForm.AddObject(objADJDTLM_UNIT_PRICE);

            // REFX_NO is compulsory and has no browser; REASN_CODE next to it is compulsory and
            // has a picker.
            objADJDTLM_REFX_NO.Name = "Txt_ADJDTLM_REFX_NO";
            objADJDTLM_REFX_NO.OnBlurEvents = "";
            objADJDTLM_REFX_NO.Length = 15;
            objADJDTLM_REFX_NO.Height = 0;
            objADJDTLM_REFX_NO.Decimal_Point = 0;
            objADJDTLM_REFX_NO.STATUS_CODE = "ADDNEW,UPDATE";
            objADJDTLM_REFX_NO.Compulsory = true;
            objADJDTLM_REFX_NO.Caption = _Captions.Caption(UID_CODE, "lbl_REFX_NO");
            objADJDTLM_REFX_NO.COLSPAN = 1;
            objADJDTLM_REFX_NO.ROWSPAN = 1;
            objADJDTLM_REFX_NO.Index = 120000;
            objADJDTLM_REFX_NO.NEW_LINE = true;
            objADJDTLM_REFX_NO.NEW_CELL = true;
            objADJDTLM_REFX_NO.LINE_REVEAL = false;
            oXForm.AddObject(objADJDTLM_REFX_NO);

            objADJDTLM_REASN_CODE.Name = "Txt_ADJDTLM_REASN_CODE";
            objADJDTLM_REASN_CODE.OnBlurEvents = "";
            objADJDTLM_REASN_CODE.Length = 8;
            objADJDTLM_REASN_CODE.Height = 0;
            objADJDTLM_REASN_CODE.Decimal_Point = 0;
            objADJDTLM_REASN_CODE.STATUS_CODE = "ADDNEW,UPDATE";
            objADJDTLM_REASN_CODE.Compulsory = true;
            objADJDTLM_REASN_CODE.Caption = _Captions.Caption(UID_CODE, "lbl_REASN_CODE");
            objADJDTLM_REASN_CODE.COLSPAN = 1;
            objADJDTLM_REASN_CODE.ROWSPAN = 1;
            objADJDTLM_REASN_CODE.Index = 121000;
            objADJDTLM_REASN_CODE.NEW_LINE = false;
            objADJDTLM_REASN_CODE.NEW_CELL = true;
            objADJDTLM_REASN_CODE.LINE_REVEAL = false;
            oXForm.AddObject(objADJDTLM_REASN_CODE);

            objADJDTLM_REASN_CODE.Browser = objADJDTLM_REASN_CODEBrw;

            objADJDTLM_REASN_CODEBrw.UGET_CODE = "BXD20106A";
            objADJDTLM_REASN_CODEBrw.Data_Viewer = "";
            objADJDTLM_REASN_CODEBrw.ACTIVE_FIELD = "REASNTM.REASN_CODE";

            objADJDTLM_REASN_CODE.OnBlurEvents = "RefreshData('BXD20106A','XREF','Txt_ADJDTLM_REASN_CODE');";
            objADJDTLM_REASN_CODE.UGET_CODE = "BXD20106A";
            // The remark memo box is 80 long and spans four columns on its own line.
            objADJDTLM_TRANS_RMK.Name = "Txt_ADJDTLM_TRANS_RMK";
            objADJDTLM_TRANS_RMK.OnBlurEvents = "";
            objADJDTLM_TRANS_RMK.Length = 80;
            objADJDTLM_TRANS_RMK.Height = 0;
            objADJDTLM_TRANS_RMK.Decimal_Point = 0;
            objADJDTLM_TRANS_RMK.STATUS_CODE = "ADDNEW,UPDATE";
            objADJDTLM_TRANS_RMK.Compulsory = false;
            objADJDTLM_TRANS_RMK.Caption = _Captions.Caption(UID_CODE, "lbl_TRANS_RMK");
            objADJDTLM_TRANS_RMK.COLSPAN = 4;
            objADJDTLM_TRANS_RMK.ROWSPAN = 1;
            objADJDTLM_TRANS_RMK.Index = 122000;
            objADJDTLM_TRANS_RMK.NEW_LINE = true;
            objADJDTLM_TRANS_RMK.NEW_CELL = true;
            objADJDTLM_TRANS_RMK.LINE_REVEAL = false;
            oXForm.AddObject(objADJDTLM_TRANS_RMK);

            // Builds one control for each custom-field definition row. CDF_TP_CODE picks the
            // control type: D gives a date box, L a check box, N a float box, and any other value
            // a text box; for example, a row with type N and DECIMAL_POINT 3 becomes a float box
            // with 3 decimals.
            oXCDF.Process();
            foreach (VContexts zz_ZZCDF in oXCDF.ZZCDFS)
            {
                AComponent vCDF;
                if (zz_ZZCDF.getValue("CDF_TP_CODE") == "D")
                    vCDF = new WebDateBox();
                else if (zz_ZZCDF.getValue("CDF_TP_CODE") == "L")
                    vCDF = new WebCheckBox();
                else if (zz_ZZCDF.getValue("CDF_TP_CODE") == "N")
                    vCDF = new WebFloatBox();
                else
                    vCDF = new WebTextBox();
                // The control is named Txt_CDF_ plus the row's CDF_CODE, so code X1 gives
                // Txt_CDF_X1.
                vCDF.Name = "Txt_CDF_" + zz_ZZCDF.getValue("CDF_CODE");
                vCDF.Length = zz_ZZCDF.getInteger("CDF_LENGTH");
                // Custom fields use Height 1, where the fixed fields use 0.
                vCDF.Height = 1;
                vCDF.Decimal_Point = zz_ZZCDF.getInteger("DECIMAL_POINT");
                vCDF.STATUS_CODE = zz_ZZCDF.getValue("STATUS_CODE");
                // A field is compulsory exactly when its column is not nullable.
                vCDF.Compulsory = !zz_ZZCDF.getBoolean("COLUMN_NULLABLE");
                // A non-empty LABEL_ID is translated through the captions; otherwise the raw
                // CDF_NAME01 text is the label.
                if (zz_ZZCDF.getValue("LABEL_ID") != "")
                    vCDF.Caption = _Captions.Caption(UID_CODE, zz_ZZCDF.getValue("LABEL_ID"));
                else
                    vCDF.Caption = zz_ZZCDF.getValue("CDF_NAME01");

                vCDF.COLSPAN = 1;
                vCDF.ROWSPAN = 1;
                // The row's ORDINAL becomes the Index, so its place among the fixed fields' 102000
                // to 122000 values depends on the stored definition.
                vCDF.Index = zz_ZZCDF.getInteger("ORDINAL");
                vCDF.NEW_LINE = true;
                vCDF.NEW_CELL = true;
                vCDF.LINE_REVEAL = false;
                // Each custom control goes both to _ZZCDFElect and to the form.
                _ZZCDFElect.Add(vCDF);
                oXForm.AddObject(vCDF);
            }


            // The security-code, stage and audit captions are attached only when the logged-on
            // user passes the SECURITY_CODE access check for this screen.
            if (_DocsPermission.AccessRight(this.UID_CODE, ZZLOGON_ID, "SECURITY_CODE"))
            {
                objADJDTLM_USECURITY_CODE1.NEW_LINE = true;
                objADJDTLM_USECURITY_CODE1.Name = "Txt_ADJDTLM_USECURITY_CODE1";
                objADJDTLM_USECURITY_CODE1.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_CODE1");
                // These captions go through AuthObject instead of AddObject; NEW_LINE is true on
                // every other one, so they pair up two per line.
                oXForm.AuthObject(objADJDTLM_USECURITY_CODE1);
                objADJDTLM_USECURITY_CODE2.Name = "Txt_ADJDTLM_USECURITY_CODE2";
                objADJDTLM_USECURITY_CODE2.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_CODE2");
                oXForm.AuthObject(objADJDTLM_USECURITY_CODE2);
                objADJDTLM_USECURITY_CODE3.NEW_LINE = true;
                objADJDTLM_USECURITY_CODE3.Name = "Txt_ADJDTLM_USECURITY_CODE3";
                objADJDTLM_USECURITY_CODE3.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_CODE3");
                oXForm.AuthObject(objADJDTLM_USECURITY_CODE3);
                objADJDTLM_USECURITY_CODE4.Name = "Txt_ADJDTLM_USECURITY_CODE4";
                objADJDTLM_USECURITY_CODE4.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_CODE4");
                oXForm.AuthObject(objADJDTLM_USECURITY_CODE4);
                objADJDTLM_USECURITY_CODE5.NEW_LINE = true;
                objADJDTLM_USECURITY_CODE5.Name = "Txt_ADJDTLM_USECURITY_CODE5";
                objADJDTLM_USECURITY_CODE5.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_CODE5");
                oXForm.AuthObject(objADJDTLM_USECURITY_CODE5);
                objADJDTLM_USECURITY_CODE6.Name = "Txt_ADJDTLM_USECURITY_CODE6";
                objADJDTLM_USECURITY_CODE6.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_CODE6");
                oXForm.AuthObject(objADJDTLM_USECURITY_CODE6);
                objADJDTLM_USECURITY_RIGHT.NEW_LINE = true;
                objADJDTLM_USECURITY_RIGHT.Name = "Txt_ADJDTLM_USECURITY_RIGHT";
                objADJDTLM_USECURITY_RIGHT.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_RIGHT");
                oXForm.AuthObject(objADJDTLM_USECURITY_RIGHT);
                objADJDTLM_USTAGE_CODE.NEW_LINE = false;
                objADJDTLM_USTAGE_CODE.Name = "Txt_ADJDTLM_USTAGE_CODE";
                objADJDTLM_USTAGE_CODE.Caption = _Captions.Caption(UID_CODE, "lbl_USTAGE_CODE");
                oXForm.AuthObject(objADJDTLM_USTAGE_CODE);
                objADJDTLM_UZADD_DATE.NEW_LINE = true;
                objADJDTLM_UZADD_DATE.Name = "Txt_ADJDTLM_UZADD_DATE";
                objADJDTLM_UZADD_DATE.Caption = _Captions.Caption(UID_CODE, "lbl_UZADD_DATE");
                oXForm.AuthObject(objADJDTLM_UZADD_DATE);
                objADJDTLM_UZADD_USER.Name = "Txt_ADJDTLM_UZADD_USER";
                objADJDTLM_UZADD_USER.Caption = _Captions.Caption(UID_CODE, "lbl_UZADD_USER");
                oXForm.AuthObject(objADJDTLM_UZADD_USER);
                objADJDTLM_UZCHG_DATE.NEW_LINE = true;
                objADJDTLM_UZCHG_DATE.Name = "Txt_ADJDTLM_UZCHG_DATE";
                objADJDTLM_UZCHG_DATE.Caption = _Captions.Caption(UID_CODE, "lbl_UZCHG_DATE");
                oXForm.AuthObject(objADJDTLM_UZCHG_DATE);
                objADJDTLM_UZCHG_USER.Name = "Txt_ADJDTLM_UZCHG_USER";
                objADJDTLM_UZCHG_USER.Caption = _Captions.Caption(UID_CODE, "lbl_UZCHG_USER");
                oXForm.AuthObject(objADJDTLM_UZCHG_USER);
            }

            // The hidden directory field is always added, whatever the permission check decides.
            objDATA_VFS_UXDIR_CODE.Name = "Txt_DATA_VFS_UXDIR_CODE";
            objDATA_VFS_UXDIR_CODE.Caption = _Captions.Caption(UID_CODE, "lbl_UXDIR_CODE");
            objDATA_VFS_UXDIR_CODE.NEW_CELL = true;
            objDATA_VFS_UXDIR_CODE.NEW_LINE = true;
            objDATA_VFS_UXDIR_CODE.Index = 102002;
            objDATA_VFS_UXDIR_CODE.STATUS_CODE = "HIDDEN";
            oXForm.AddObject(objDATA_VFS_UXDIR_CODE);




            // The screen-code caption is added through AuthObject outside the permission check,
            // with its text fixed to UID08021B.
            objADJDTLM_XUID_CODE.NEW_LINE = true;
            objADJDTLM_XUID_CODE.Name = "Txt_ADJDTLM_XUID_CODE";
            objADJDTLM_XUID_CODE.Caption = _Captions.Caption(UID_CODE, "lbl_XUID_CODE");
            objADJDTLM_XUID_CODE.Text = "UID08021B";
            oXForm.AuthObject(objADJDTLM_XUID_CODE);

            this._Captions.Caption(this.UID_CODE, "lbl_XUID_CODE");

            // Field dependencies are processed and given to the form only after every field has
            // been added.
            oXDepend.Process();
            oXForm.AddXDepend(oXDepend.Depends);

            // The form is registered with the Window once it is complete.
            oWindow.AddWebForm(oXForm);







            // Grid setup: it runs query QID08021B in VIEW status with 15 rows a page; its OnInit
            // runs before WxfLook_Up is set.
            _WebCellsPanel.ZZMUKI_EDITION = IXLELIN_EDITION;
            _WebCellsPanel.Name = "Wxf";
            _WebCellsPanel.UID_CODE = UID_CODE;
            _WebCellsPanel.USQL_CODE = "QID08021B";
            _WebCellsPanel.STATUS_CODE = "VIEW";
            _WebCellsPanel.IsRender = true;
            _WebCellsPanel.DbName = DbName;
            _WebCellsPanel.PageSize = 15;
            _WebCellsPanel.OnInit(objHttpContext);
            _WebCellsPanel.WxfLook_Up = true;

            // USQL_CODE was given a non-empty code a few lines up, so the grid is added unless
            // that assignment changes.
            if (_WebCellsPanel.USQL_CODE != "")
                oWindow.AddWxfPanel(_WebCellsPanel);

            // The Window's own OnInit runs last, after the panels, lookup, form and grid are
            // registered with it.
            oWindow.DbName = DbName;
            oWindow.OnInit(objHttpContext);
        }



        /// <summary>
        /// Renders the screen and needs OnInit to have run first, since it uses Trans, the Window
        /// and the grid. It builds three toolbars, pushes the view status and stage everywhere,
        /// filters and processes the grid, then has the Window write the HTML.
        /// </summary>
        public void Render(System.Web.UI.HtmlTextWriter objTextWriter)
        {

            // Stores the grid's view status and the current stage in the panel store under key
            // UID08021B.
            objWebPanels.setValue("UID08021B", "view_status", _WebCellsPanel.VIEW_STATUS);
            objWebPanels["UID08021B", "stage"] = ZZVIEW_STAGEU_CODE;

            // The main toolbar uses button set BASIC_POST and the entity's DATA_STATUS_CODE.
            dbToolbar nToolbar = new dbToolbar();
            nToolbar.BTNS_CODE = "BASIC_POST;";
            nToolbar.UID_CODE = UID_CODE;
            nToolbar.Trans = Trans;
            nToolbar.DATA_STATUS_CODE = _UID08021BEntity.DATA_STATUS_CODE;
            nToolbar.Process();

            objWebBTNS = nToolbar.XWebBTNS;


            // The function buttons come from sets UID08021B_FUNS and Basic_VFS, in class FUNS.
            ZZBTNS nBTNS = new ZZBTNS();
            nBTNS.BTNS_CODE = "UID08021B_FUNS;Basic_VFS";
            nBTNS.UID_CODE = UID_CODE;
            nBTNS.BTN_CLASS_CODE = "FUNS";
            nBTNS.Trans = Trans;
            nBTNS.DATA_STATUS_CODE = _UID08021BEntity.DATA_STATUS_CODE;
            nBTNS.Process();


            // The print buttons, in class PRINT, also take the view stage, unlike the other two
            // toolbars.
            ZZBTNS nPRNS = new ZZBTNS();
            nPRNS.BTNS_CODE = "ADVANCE;UID08021B";
            nPRNS.UID_CODE = UID_CODE;
            nPRNS.BTN_CLASS_CODE = "PRINT";
            nPRNS.VIEW_STAGEU_CODE = ZZVIEW_STAGEU_CODE;
            nPRNS.Trans = Trans;
            nPRNS.DATA_STATUS_CODE = _UID08021BEntity.DATA_STATUS_CODE;
            nPRNS.Process();


            // The toolbars are added in the order main, functions, print.
            oWindow.AddToolBar(objWebBTNS);
            oWindow.AddToolBar(nBTNS.XWebBTNS);
            oWindow.AddToolBar(nPRNS.XWebBTNS);

            // The stage caption shows the current view stage, whether or not the permission check
            // added it to the form.
            objADJDTLM_USTAGE_CODE.Text = ZZVIEW_STAGEU_CODE;

            // The view status and stage go back into the status store and on to the Window and
            // grid, so the next request reads the same values in OnInit.
            _STATUS_DATA["ZZVIEW_STATUS_CODE"] = ZZVIEW_STATUS_CODE;
            _STATUS_DATA["ZZVIEW_STAGEU_CODE"] = ZZVIEW_STAGEU_CODE;

            oWindow.VIEW_STATUS_CODE = ZZVIEW_STATUS_CODE;
            oWindow.VIEW_STAGEU_CODE = ZZVIEW_STAGEU_CODE;

            _WebCellsPanel.Trans = Trans;
            _WebCellsPanel.VIEW_STATUS_CODE = ZZVIEW_STATUS_CODE;
            _WebCellsPanel.VIEW_STAGEU_CODE = ZZVIEW_STAGEU_CODE;
            _WebCellsPanel.ZZEventArgs = ZZEventArgs;
            // Gives the grid the current record's key as its pointer value.
            _WebCellsPanel.Pointer_Value = _UID08021BEntity.PK_DATA;

            if (_WebCellsPanel.USQL_CODE != "")
            {
                // The grid always shows only detail rows whose ADJ_NO equals the XADJ_NO value
                // stored in the panel store under key UID08021A.
                _WebCellsPanel.AddSimpleWhereClause("ADJDTLM", "ADJ_NO", objWebPanels["UID08021A", "XADJ_NO"]);

                // A lookup filter is added only when both a column choice and a search text are
                // present.
                if (_WebOption.Text != "" && _WebLookup.Text != "")
                {

                    // Joins the searchable columns into one string that begins with a semicolon,
                    // for example ";ADJDTLM.ADJ_NO;ADJDTLM.ADJ_DT;…" up to TRANS_RMK.
                    string s_lookup_any_column = "";
                    s_lookup_any_column += ";ADJDTLM.ADJ_NO";
                    s_lookup_any_column += ";ADJDTLM.ADJ_DT";
                    s_lookup_any_column += ";ADJDTLM.ITEM_NO";
                    s_lookup_any_column += ";ADJDTLM.UOM_CODE";
                    s_lookup_any_column += ";ADJDTLM.TRANS_UDFX1";
                    s_lookup_any_column += ";ADJDTLM.TRANS_UDFX3";
                    s_lookup_any_column += ";ADJDTLM.TRANS_UDFX4";
                    s_lookup_any_column += ";ADJDTLM.REFX_NO";
                    s_lookup_any_column += ";ADJDTLM.REASN_CODE";
                    s_lookup_any_column += ";ADJDTLM.TRANS_RMK";

                    ZZTrace.Error(ZFILE_NAME, "lookup_xxxxxx" + _WebOption.Text);

                    // A choice that contains ";" is used as a column list under tag
                    // ZZLOOKUP_ANY_COLUMN; the literal ZZLOOKUP_ANY_COLUMN expands to the full
                    // list built above; any other value filters one column with an empty tag. For
                    // example, ADJDTLM.ITEM_NO with text P100 filters only ITEM_NO.
                    if (_WebOption.Text.IndexOf(";") >= 0)
                    {
                        _WebCellsPanel.AddXWhereClause("ZZLOOKUP_ANY_COLUMN", _WebOption.Text, _WebLookup.Text);
                    }
                    else if (_WebOption.Text == "ZZLOOKUP_ANY_COLUMN")
                    {
                        _WebCellsPanel.AddXWhereClause("ZZLOOKUP_ANY_COLUMN", s_lookup_any_column, _WebLookup.Text);
                    }
                    else
                    {
                        _WebCellsPanel.AddXWhereClause("", _WebOption.Text, _WebLookup.Text);
                    }
                }
            }

            // Processing comes after the fixed and lookup clauses, so they take part in the grid's
            // query.
            _WebCellsPanel.Process();

            // The Window gets the updated status store, the screen code, Trans and the exception
            // list just before it renders.
            oWindow.WindowsStatus = _STATUS_DATA;

            oWindow.UID_CODE = "UID08021B";
            oWindow.Template = "";
            oWindow.Trans = Trans;
            oWindow.Exceptions = Exceptions;

            oWindow.Render(objTextWriter);
        }









		/// <summary>
		/// Replaces or exposes the record; setting it before getValue or Render changes what is
		/// shown and the pointer value passed to the grid.
		/// </summary>
		public UID08021BE Entity
		{
			get { return _UID08021BEntity; }
			set { _UID08021BEntity = value; }
		}


		/// <summary>
		/// Search text for the lookup; Render filters the grid only when this and ZZWebOption are
		/// both non-empty.
		/// </summary>
		public string ZZLookup
		{
			set { _WebLookup.Text = value; }
			get { return _WebLookup.Text; }
		}


		/// <summary>
		/// Column choice for the lookup: a single column, ZZLOOKUP_ANY_COLUMN, or a list containing
		/// ";".
		/// </summary>
		public string ZZWebOption
		{
			set { _WebOption.Text = value; }
			get { return _WebOption.Text; }
		}

		/// <summary>
		/// Replacing the panel store after OnInit also changes where getValue and Render read and
		/// write.
		/// </summary>
		public WebPanels ZZPanels
		{
			set { objWebPanels = value; }
			get { return objWebPanels; }
		}


        /// <summary>
        /// Assigned in OnInit from ZZGeneral.DbName().
        /// </summary>
        public string DbName
		{
			set { _DbName = value; }
			get { return _DbName; }
		}


		/// <summary>
		/// Overwritten in OnInit from the status store and used as the key for the live-session
		/// entry.
		/// </summary>
		public string ZZLiveBlock
		{
			set { _ZZLiveBlock = value; }
			get { return _ZZLiveBlock; }
		}


        /// <summary>
        /// Filled in OnInit from the live session and used for the SECURITY_CODE access check.
        /// </summary>
        public string ZZLOGON_ID
		{
			set { _ZZLOGON_ID = value; }
            get { return _ZZLOGON_ID; }
		}
		
		/// <summary>
		/// Copied from the status store in OnInit.
		/// </summary>
		public string ZZEventOpts
		{
			set { _ZZEventOpts = value; }
			get { return _ZZEventOpts; }
		}



		/// <summary>
		/// Copied in OnInit and written back to the status store, Window and grid in Render.
		/// </summary>
		public string ZZVIEW_STATUS_CODE
		{
			set { _ZZVIEW_STATUS_CODE = value; }
			get { return _ZZVIEW_STATUS_CODE; }
		}



		/// <summary>
		/// Stage code copied in OnInit, then used in Render for the panel store, the stage caption,
		/// the print buttons, the Window and the grid.
		/// </summary>
		public string ZZVIEW_STAGEU_CODE
		{
			set { _ZZVIEW_STAGEU_CODE = value; }
			get { return _ZZVIEW_STAGEU_CODE; }
		}



		/// <summary>
		/// Copied from the status store in OnInit.
		/// </summary>
		public string ZZEventStatus
		{
			set { _ZZEventStatus = value; }
			get { return _ZZEventStatus; }
		}



		/// <summary>
		/// Copied from the status store in OnInit.
		/// </summary>
		public string ZZEventStage
		{
			set { _ZZEventStage = value; }
			get { return _ZZEventStage; }
		}



		/// <summary>
		/// Copied in OnInit and passed to the grid in Render.
		/// </summary>
		public string ZZEventArgs
		{
			set { _ZZEventArgs = value; }
			get { return _ZZEventArgs; }
		}



		/// <summary>
		/// Taken from the status store in OnInit, or from the live session when empty, then given
		/// to the Window.
		/// </summary>
		public string LOGON_LANG
		{
			set { _LOGON_LANG = value; }
			get { return _LOGON_LANG; }
		}



		/// <summary>
		/// Plain stored value; nothing in this class reads it.
		/// </summary>
		public string ATVT_CODE
		{
			set { _ATVT_CODE = value; }
			get { return _ATVT_CODE; }
		}



		/// <summary>
		/// Starts as "NONE"; the toolbars in Render use the entity's own DATA_STATUS_CODE, not this
		/// value.
		/// </summary>
		public string DATA_STATUS_CODE
		{
			set { _DATA_STATUS_CODE = value; }
			get { return _DATA_STATUS_CODE; }
		}
    }
}
