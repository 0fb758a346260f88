/*
 * Renders the fields of a form as HTML strings: Render writes a caption cell and an input cell, or
 * only a hidden input, and takes the input markup from Input, while the subclasses change Type,
 * Value, Input or Render for number, decimal, date, memo, checkbox, caption-only and hidden
 * fields. Names, values, captions and titles pass through E, which HTML-encodes and maps null to
 * empty. A field's value comes from Text, which falls back to the posted request value under its
 * Name. WebBrowser adds a datalist of distinct column values, read from the database, to editable
 * fields that have one.
 */
using System;
using System.Globalization;
using System.Web;
using System.Web.UI;
using Dot.StreamObject;
using Ixlelin.Framework.Util;

namespace Ixlelin.Framework.UI
{
    // A field of a form: its caption cell and its input cell, editable in the view statuses that
    // its STATUS_CODE lists, only a hidden input where STATUS_CODE is HIDDEN. Its Text is the posted
    // value until one is set.
    public abstract class AComponent
    {
        /// <summary>
        /// Null becomes empty before encoding, so callers can pass unset values without checking
        /// them.
        /// </summary>
        public static string E(string Text) { return HttpUtility.HtmlEncode(Text ?? ""); }

        private string _Name = "";
        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        private string _Text;
        /// <summary>
        /// Only a null _Text falls back to the request; setting Text to "" blanks the field even
        /// when a value was posted.
        /// </summary>
        public string Text { get { return _Text ?? ZZGeneral.XRequest(_Name); } set { _Text = value; } }

        private string _Caption = "";
        public string Caption
        {
            get { return _Caption; }
            set { _Caption = value; }
        }

        private string _Title = "";
        public string Title
        {
            get { return _Title; }
            set { _Title = value; }
        }

        private string _OnBlurEvents = "";
        public string OnBlurEvents
        {
            get { return _OnBlurEvents; }
            set { _OnBlurEvents = value; }
        }

        private string _STATUS_CODE = "";
        public string STATUS_CODE
        {
            get { return _STATUS_CODE; }
            set { _STATUS_CODE = value; }
        }

        private string _UGET_CODE = "";
        public string UGET_CODE
        {
            get { return _UGET_CODE; }
            set { _UGET_CODE = value; }
        }

        private WebBrowser _Browser;
        public WebBrowser Browser
        {
            get { return _Browser; }
            set { _Browser = value; }
        }

        private int _Length = 0;
        public int Length
        {
            get { return _Length; }
            set { _Length = value; }
        }

        private int _Height = 0;
        public int Height
        {
            get { return _Height; }
            set { _Height = value; }
        }

        private int _Decimal_Point = 0;
        public int Decimal_Point
        {
            get { return _Decimal_Point; }
            set { _Decimal_Point = value; }
        }

        /// <summary>
        /// Counted in field slots, each a caption cell plus an input cell, so Render gives the
        /// input 2*COLSPAN-1 cells: a COLSPAN of 2 gives colspan 3, covering its own input and the
        /// next slot's two cells.
        /// </summary>
        private int _COLSPAN = 1;
        public int COLSPAN
        {
            get { return _COLSPAN; }
            set { _COLSPAN = value; }
        }

        private int _ROWSPAN = 1;
        public int ROWSPAN
        {
            get { return _ROWSPAN; }
            set { _ROWSPAN = value; }
        }

        private int _Index = 0;
        public int Index
        {
            get { return _Index; }
            set { _Index = value; }
        }

        private bool _Compulsory = false;
        public bool Compulsory
        {
            get { return _Compulsory; }
            set { _Compulsory = value; }
        }

        private bool _NEW_LINE = false;
        public bool NEW_LINE
        {
            get { return _NEW_LINE; }
            set { _NEW_LINE = value; }
        }

        private bool _NEW_CELL = false;
        public bool NEW_CELL
        {
            get { return _NEW_CELL; }
            set { _NEW_CELL = value; }
        }

        private bool _LINE_REVEAL = false;
        public bool LINE_REVEAL
        {
            get { return _LINE_REVEAL; }
            set { _LINE_REVEAL = value; }
        }

        /// <summary>
        /// Exact match against the comma-split list with no trimming: STATUS_CODE "NEW,EDIT" makes
        /// EDIT editable but "NEW, EDIT" does not; an empty STATUS_CODE splits to one empty entry,
        /// so it matches only an empty view status.
        /// </summary>
        public bool Editable(string VIEW_STATUS_CODE)
        {
            return Array.IndexOf(_STATUS_CODE.Split(','), VIEW_STATUS_CODE) >= 0;
        }

        protected virtual string Type { get { return "text"; } }

        /// <summary>
        /// Value is what the input shows; WebFloatBox reformats it, while the hidden path in Render
        /// writes Text as is.
        /// </summary>
        protected virtual string Value { get { return Text; } }

        /// <summary>
        /// Length sets maxlength and a display size capped at 40, e.g. 60 gives maxlength 60 and
        /// size 40; a read-only input gets readonly and no list attribute, so the datalist attaches
        /// only to editable inputs.
        /// </summary>
        protected internal virtual string Input(bool Editable)
        {
            return "<input type=\"" + Type + "\" name=\"" + E(_Name) + "\" id=\"" + E(_Name) + "\" value=\"" + E(Value) + "\""
                + (_Length > 0 ? " maxlength=\"" + _Length + "\" size=\"" + Math.Min(_Length, 40) + "\"" : "")
                + (Editable ? "" : " readonly")
                + (_Browser != null && Editable ? " list=\"" + E(_Name) + "_list\"" : "")
                + (_OnBlurEvents != "" ? " onblur=\"" + E(_OnBlurEvents) + "\"" : "")
                + (_Title != "" ? " title=\"" + E(_Title) + "\"" : "") + ">";
        }

        public virtual void Render(HtmlTextWriter objTextWriter, string VIEW_STATUS_CODE, StreamContext Trans)
        {
            // A HIDDEN field ignores the view status and writes no table cells, so its value is
            // still posted but it takes no place in the row layout.
            if (_STATUS_CODE == "HIDDEN")
            {
                objTextWriter.Write("<input type=\"hidden\" name=\"" + E(_Name) + "\" id=\"" + E(_Name) + "\" value=\"" + E(Text) + "\">");
                return;
            }
            bool bEditable = Editable(VIEW_STATUS_CODE);
            objTextWriter.Write("<td class=\"cap\">" + E(_Caption) + (_Compulsory ? "<b class=\"req\">*</b>" : "") + "</td>");
            // The datalist goes into the same cell, right after the input whose list attribute
            // names it, and both appear only when the field is editable.
            objTextWriter.Write("<td colspan=\"" + (_COLSPAN * 2 - 1) + "\" rowspan=\"" + _ROWSPAN + "\">" + Input(bEditable));
            if (_Browser != null && bEditable) _Browser.Render(objTextWriter, Trans, _Name + "_list");
            objTextWriter.Write("</td>");
        }
    }

    public class WebTextBox : AComponent
    {
    }

    public class WebDigitBox : AComponent
    {
        protected override string Type { get { return "number"; } }
    }

    public class WebFloatBox : AComponent
    {
        /// <summary>
        /// Parsed with NumberStyles.Number in the invariant culture, so "1,234.5" with
        /// Decimal_Point 2 shows as "1234.50"; text that does not parse is shown unchanged, so an
        /// entry that is not a number comes back as typed.
        /// </summary>
        protected override string Value
        {
            get
            {
                decimal nValue;
                return decimal.TryParse(Text, NumberStyles.Number, CultureInfo.InvariantCulture, out nValue)
                    ? nValue.ToString("F" + Decimal_Point, CultureInfo.InvariantCulture) : Text;
            }
        }
    }

    public class WebDateBox : AComponent
    {
        protected override string Type { get { return "date"; } }
    }

    public class WebMemoBox : AComponent
    {
        protected internal override string Input(bool Editable)
        {
            // At least two rows even when Height is 0 or 1, and a fixed 80 columns; it shows Text
            // directly, without the Value step.
            return "<textarea name=\"" + E(Name) + "\" id=\"" + E(Name) + "\" rows=\"" + Math.Max(Height, 2) + "\" cols=\"80\""
                + (Length > 0 ? " maxlength=\"" + Length + "\"" : "") + (Editable ? "" : " readonly") + ">" + E(Text) + "</textarea>";
        }
    }

    public class WebCheckBox : AComponent
    {
        protected internal override string Input(bool Editable)
        {
            // Checked only when Text is exactly "Y"; a read-only box cancels the click in script,
            // since the readonly attribute does not stop a checkbox from toggling.
            return "<input type=\"checkbox\" name=\"" + E(Name) + "\" id=\"" + E(Name) + "\" value=\"Y\""
                + (Text == "Y" ? " checked" : "") + (Editable ? "" : " onclick=\"return false\"") + ">";
        }
    }

    // A caption and its text, shown and never posted.
    public class WebCaption : AComponent
    {
        protected internal override string Input(bool Editable)
        {
            // Only an id, so script can find the span; the editable flag is ignored.
            return "<span id=\"" + E(Name) + "\">" + E(Text) + "</span>";
        }
    }

    public class WebHideBox : AComponent
    {
        protected override string Type { get { return "hidden"; } }

        /// <summary>
        /// Written as a bare readonly hidden input with no cells, whatever the view status or
        /// STATUS_CODE.
        /// </summary>
        public override void Render(HtmlTextWriter objTextWriter, string VIEW_STATUS_CODE, StreamContext Trans)
        {
            objTextWriter.Write(Input(false));
        }
    }

    // The values of ACTIVE_FIELD (TABLE.COLUMN) to pick from, as the list of a field.
    public class WebBrowser
    {
        private string _UGET_CODE = "";
        public string UGET_CODE
        {
            get { return _UGET_CODE; }
            set { _UGET_CODE = value; }
        }

        private string _Data_Viewer = "";
        public string Data_Viewer
        {
            get { return _Data_Viewer; }
            set { _Data_Viewer = value; }
        }

        private string _ACTIVE_FIELD = "";
        public string ACTIVE_FIELD
        {
            get { return _ACTIVE_FIELD; }
            set { _ACTIVE_FIELD = value; }
        }

        /// <summary>
        /// Lists up to 500 distinct values of ACTIVE_FIELD, sorted, from the table named before its
        /// first dot, so ACTIVE_FIELD must contain a dot or Substring throws on IndexOf's -1; for
        /// "ITEM.CODE" the query is SELECT ITEM.CODE FROM ITEM GROUP BY 1 ORDER BY 1 LIMIT 500, and
        /// each row is read back under the key "ITEM.CODE", which is how Load names it.
        /// </summary>
        public void Render(HtmlTextWriter objTextWriter, StreamContext Trans, string ID)
        {
            objTextWriter.Write("<datalist id=\"" + AComponent.E(ID) + "\">");
            string cTable = _ACTIVE_FIELD.Substring(0, _ACTIVE_FIELD.IndexOf('.'));
            foreach (VContexts oRow in VContexts.Load(Trans, _ACTIVE_FIELD, cTable + " GROUP BY 1 ORDER BY 1 LIMIT 500"))
                objTextWriter.Write("<option value=\"" + AComponent.E(oRow[_ACTIVE_FIELD]) + "\">");
            objTextWriter.Write("</datalist>");
        }
    }
}
