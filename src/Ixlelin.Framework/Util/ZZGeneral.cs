/*
 * Holds small shared helpers: UTF-8 Base64 encoding and decoding, reading a request value,
 * locating the database file, blank tests, an exception carrying a name, a logistic code and a
 * reference, and trace lines written to standard error.
 */
using System;
using System.Configuration;
using System.IO;
using System.Text;
using System.Web;

namespace Ixlelin.Framework.Util
{
    public class ZZGeneral
    {
        public static string Base64Encoder(string Text)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(Text));
        }

        public static string Base64Decoder(string Text)
        {
            // Convert.FromBase64String throws FormatException for text that is not valid Base64.
            return Encoding.UTF8.GetString(Convert.FromBase64String(Text));
        }

        public static string XRequest(string Name)
        {
            // Returns "" both outside an HTTP request and when the name is absent, so callers
            // cannot tell the two apart; Request[Name] looks through query string, form, cookies
            // and server variables.
            return HttpContext.Current == null ? "" : HttpContext.Current.Request[Name] ?? "";
        }

        private static string _DbName;

        // The SQLite file of the setting ZZDbName, relative to the application's folder; read once.
        public static string DbName()
        {
            // The first call fixes the path for the process; an absolute setting is returned
            // unchanged by Path.Combine, and without the setting IXLELIN.db in the application's
            // folder is used.
            return _DbName ?? (_DbName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ConfigurationManager.AppSettings["ZZDbName"] ?? "IXLELIN.db"));
        }
    }

    public class Util
    {
        public static bool IsNullOrEmpty(string Value)
        {
            // Whitespace-only text also counts as empty.
            return string.IsNullOrEmpty(Value) || Value.Trim() == "";
        }

        public static bool IsNullOrEmpty(decimal Value)
        {
            return Value == 0;
        }
    }

    public class LogisticException : Exception
    {
        /// <summary>
        /// The message joins the three parts with single spaces, so Process's failure reads "Q1
        /// DataNotFd Q1" for query code Q1.
        /// </summary>
        public LogisticException(string Name, string Logistic, string Refx) : base(Name + " " + Logistic + " " + Refx)
        {
            _Name = Name;
            _Logistic = Logistic;
            _Refx = Refx;
        }

        private string _Name;
        public string Name
        {
            get { return _Name; }
        }

        private string _Logistic;
        public string Logistic
        {
            get { return _Logistic; }
        }

        private string _Refx;
        public string Refx
        {
            get { return _Refx; }
        }
    }

    public class ZZTrace
    {
        public static bool IXLELIN_DEBUG_LOG = false;

        public static void Debug(string ZFILE_NAME, string Text)
        {
            // Debug lines appear only while IXLELIN_DEBUG_LOG is true, whereas Error lines are
            // always written.
            if (IXLELIN_DEBUG_LOG) Console.Error.WriteLine("DEBUG " + ZFILE_NAME + ": " + Text);
        }

        public static void Error(string ZFILE_NAME, object Error)
        {
            Console.Error.WriteLine("ERROR " + ZFILE_NAME + ": " + Error);
        }
    }
}
