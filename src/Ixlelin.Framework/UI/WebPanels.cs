using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using Ixlelin.Framework.Util;

namespace Ixlelin.Framework.UI
{
    // The tabs of a screen and the state that each tab's panel carries from post to post, keyed by
    // the panel's UID and a name; the header tab UID08021A hands its XADJ_NO here.
    public class WebPanels
    {
        private VContexts _Values = new VContexts();

        private List<VContexts> _Tabs = new List<VContexts>();
        public List<VContexts> Tabs
        {
            get { return _Tabs; }
            set { _Tabs = value; }
        }

        public string this[string UID_CODE, string Name]
        {
            get { return _Values[UID_CODE + "." + Name]; }
            set { _Values[UID_CODE + "." + Name] = value; }
        }

        public void setValue(string UID_CODE, string Name, VContexts Value)
        {
            this[UID_CODE, Name] = Value.ToString();
        }

        public VContexts getVContexts(string UID_CODE, string Name)
        {
            return Decode(this[UID_CODE, Name]);
        }

        public void Load(string Text)
        {
            _Values = Decode(Text);
        }

        private static VContexts Decode(string Text)
        {
            Spliter oSpliter = new Spliter(Text);
            oSpliter.DecodeBase64 = true;
            oSpliter.Split();
            return oSpliter;
        }

        public override string ToString()
        {
            return _Values.ToString();
        }
    }

    // The status fields that each post carries: the live block, the event, the view status.
    public class XStatus : VContexts
    {
        public static readonly string[] STATUS_NAMES = { "ZZLiveBlock", "LOGON_LANG", "ZZEventArgs", "ZZEventOpts", "ZZEventStatus",
            "ZZEventStage", "ZZVIEW_STATUS_CODE", "ZZVIEW_STAGEU_CODE", "ZZXUID_CODE", "ZZUSQL_CODE" };

        public void OnInit(HttpContext objHttpContext)
        {
            foreach (string cName in STATUS_NAMES) this[cName] = objHttpContext.Request[cName];
            this["IsPostBack"] = this["ZZXUID_CODE"] != "" ? "Y" : "";
        }

        // The event fields go out empty: the next post names its own event.
        public void Render(HtmlTextWriter objTextWriter)
        {
            foreach (string cName in STATUS_NAMES)
            {
                objTextWriter.Write("<input type=\"hidden\" name=\"" + cName + "\" value=\""
                    + AComponent.E(cName.StartsWith("ZZEvent") ? "" : this[cName]) + "\">");
            }
        }
    }

    public class dbTab : XContext
    {
        private WebPanels _Panels = new WebPanels();
        public WebPanels Panels
        {
            get { return _Panels; }
        }

        // The posted panel state, and the tabs of ZZTAB for the screen.
        public void Create()
        {
            _Panels.Load(ZZGeneral.XRequest("ZZPanels"));
            _Panels.Tabs = VContexts.Load(Trans, "TAB_UID, LABEL_ID", "ZZTAB WHERE UID_CODE = {0} ORDER BY ORDINAL", UID_CODE);
        }
    }

    // The buttons of the ';' list BTNS_CODE in ZZBTNS, of one class, that fit the data status.
    public class ZZBTNS : XContext
    {
        private string _BTNS_CODE = "";
        public string BTNS_CODE
        {
            get { return _BTNS_CODE; }
            set { _BTNS_CODE = value; }
        }

        private string _BTN_CLASS_CODE = "";
        public string BTN_CLASS_CODE
        {
            get { return _BTN_CLASS_CODE; }
            set { _BTN_CLASS_CODE = value; }
        }

        private string _DATA_STATUS_CODE = "";
        public string DATA_STATUS_CODE
        {
            get { return _DATA_STATUS_CODE; }
            set { _DATA_STATUS_CODE = value; }
        }

        private string _VIEW_STAGEU_CODE = "";
        public string VIEW_STAGEU_CODE
        {
            get { return _VIEW_STAGEU_CODE; }
            set { _VIEW_STAGEU_CODE = value; }
        }

        private WebBTNS _XWebBTNS = new WebBTNS();
        public WebBTNS XWebBTNS
        {
            get { return _XWebBTNS; }
        }

        public void Process()
        {
            _XWebBTNS.Buttons = VContexts.Load(Trans, "BTN_CODE, LABEL_ID, EVENT_CODE, EVENT_STATUS, STATUS_CODE",
                "ZZBTNS WHERE instr(';' || {0} || ';', ';' || BTNS_CODE || ';') > 0 AND BTN_CLASS_CODE = {1}"
                + " AND DATA_STATUS_CODE IN ('', {2}) ORDER BY ORDINAL", _BTNS_CODE, _BTN_CLASS_CODE, _DATA_STATUS_CODE);
        }
    }

    public class dbToolbar : ZZBTNS
    {
        public dbToolbar()
        {
            BTN_CLASS_CODE = "TOOLBAR";
        }
    }

    // Buttons that post their event; each shows in the view statuses that its STATUS_CODE lists.
    public class WebBTNS
    {
        private List<VContexts> _Buttons = new List<VContexts>();
        public List<VContexts> Buttons
        {
            get { return _Buttons; }
            set { _Buttons = value; }
        }

        public void Render(HtmlTextWriter objTextWriter, string VIEW_STATUS_CODE, ZZCaptions objCaptions)
        {
            objTextWriter.Write("<div class=\"toolbar\">");
            foreach (VContexts oButton in _Buttons)
            {
                if (System.Array.IndexOf(oButton["STATUS_CODE"].Split(','), VIEW_STATUS_CODE) < 0) continue;
                objTextWriter.Write("<button type=\"button\" id=\"btn_" + AComponent.E(oButton["BTN_CODE"]) + "\" onclick=\"Post('"
                    + AComponent.E(oButton["EVENT_CODE"]) + "','" + AComponent.E(oButton["EVENT_STATUS"]) + "')\">"
                    + AComponent.E(objCaptions.Caption(oButton["LABEL_ID"])) + "</button>");
            }
            objTextWriter.Write("</div>");
        }
    }
}
