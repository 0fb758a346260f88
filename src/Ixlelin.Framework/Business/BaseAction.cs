/*
 * Runs one screen request: the web host calls ProcessRequest, which sets an HTML UTF-8 content
 * type, lets the subclass read the request in OnInit, dispatches the posted event in Process, then
 * has the subclass write the page through Render and flushes it. Process reads ZZEventArgs, so
 * whatever fills it must do so in OnInit, which runs just before. BLogic and XEventArgs are plain
 * holders beside it; XEventArgs carries a VContexts bag and a Top count that starts at 10.
 */
using System.Web;
using System.Web.UI;
using Dot.StreamObject;
using Ixlelin.Framework.Util;

namespace Ixlelin.Framework.Business
{
    // The business logic of a screen.
    public class BLogic : XContext
    {
    }

    // What an event hands to the business logic.
    public class XEventArgs
    {
        private string _UDEF_CODE = "";
        public string UDEF_CODE
        {
            get { return _UDEF_CODE; }
            set { _UDEF_CODE = value; }
        }

        private VContexts _Data = new VContexts();
        public VContexts Data
        {
            get { return _Data; }
        }

        private int _Top = 10;
        public int Top
        {
            get { return _Top; }
            set { _Top = value; }
        }

        private string _Events = "";
        public string Events
        {
            get { return _Events; }
            set { _Events = value; }
        }

        private string _STATUS_CODE = "";
        public string STATUS_CODE
        {
            get { return _STATUS_CODE; }
            set { _STATUS_CODE = value; }
        }

        private string _Sender = "";
        public string Sender
        {
            get { return _Sender; }
            set { _Sender = value; }
        }
    }

    // A screen's action: the handler that the web host calls for each request, OnInit, Process, Render.
    // Process hands the posted event (ZZEventArgs, "ACTION" or "ACTION:DEFINED_CODE") to its handler.
    public abstract class BaseAction : IHttpHandler
    {
        /// <summary>
        /// Each code is wrapped in commas so the Contains test in Process matches whole codes only:
        /// ",NEXT," is found, but a code such as EXT becomes ",EXT," and is not.
        /// </summary>
        public const string RETRIEVE_EVENTS = ",FIRST,PREV,NEXT,LAST,CANCEL,LOOKUP,PICKUP,ACTIVETAB,RETRIEVE,";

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

        private string _ZZEventArgs = "";
        public string ZZEventArgs
        {
            get { return _ZZEventArgs; }
            // Null becomes empty, so the Split in Process never sees null.
            set { _ZZEventArgs = value ?? ""; }
        }

        private string _ZZVIEW_STATUS_CODE = "";
        public string ZZVIEW_STATUS_CODE
        {
            get { return _ZZVIEW_STATUS_CODE; }
            set { _ZZVIEW_STATUS_CODE = value; }
        }

        public abstract void OnRetrieve(string cDefined_Code);
        public abstract void OnDefault();
        public abstract void OnUpdate();
        public abstract void OnAddNew();
        public abstract void OnDelete();
        public abstract void OnUserDef(string cAction_Code, string cDefined_Code);
        public abstract void OnInit(HttpContext objHttpContext);
        public abstract void Render(HtmlTextWriter objTextWriter);

        public virtual void Process()
        {
            // Splits into at most two parts, so for "PRINT:A:B" the action is PRINT and OnUserDef
            // gets "A:B" whole.
            string[] cEvent = _ZZEventArgs.Split(new char[] { ':' }, 2);
            string cAction_Code = cEvent[0];
            // An empty post, or one such as ":X", dispatches nothing, so a first visit goes
            // straight on to Render.
            if (cAction_Code == "") return;
            // Matches are exact and case-sensitive; retrieve codes get only the action code and
            // lose any defined code, while any other code goes to OnUserDef with the text after
            // the colon, or an empty string.
            if (cAction_Code == "DEFAULT") OnDefault();
            else if (cAction_Code == "ADDNEW") OnAddNew();
            else if (cAction_Code == "UPDATE") OnUpdate();
            else if (cAction_Code == "DELETE") OnDelete();
            else if (RETRIEVE_EVENTS.Contains("," + cAction_Code + ",")) OnRetrieve(cAction_Code);
            else OnUserDef(cAction_Code, cEvent.Length > 1 ? cEvent[1] : "");
        }

        /// <summary>
        /// False tells the host not to reuse this instance for another request, so state kept in
        /// its fields belongs to one request.
        /// </summary>
        public bool IsReusable
        {
            get { return false; }
        }

        public void ProcessRequest(HttpContext objHttpContext)
        {
            objHttpContext.Response.ContentType = "text/html; charset=utf-8";
            OnInit(objHttpContext);
            Process();
            // Wraps the response's own writer, so Render writes straight into the response; Flush
            // pushes out what the HtmlTextWriter buffered.
            HtmlTextWriter objTextWriter = new HtmlTextWriter(objHttpContext.Response.Output);
            Render(objTextWriter);
            objTextWriter.Flush();
        }
    }
}
