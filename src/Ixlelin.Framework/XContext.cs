using Dot.StreamObject;

namespace Ixlelin.Framework
{
    // What every part of a screen's request shares: its unit of work, the live block and user, the screen.
    public class XContext
    {
        private StreamContext _Trans;
        public StreamContext Trans
        {
            get { return _Trans; }
            set { _Trans = value; }
        }

        private string _ZZLiveBlock = "";
        public string ZZLiveBlock
        {
            get { return _ZZLiveBlock; }
            set { _ZZLiveBlock = value; }
        }

        private string _ZZLOGON_ID = "";
        public string ZZLOGON_ID
        {
            get { return _ZZLOGON_ID; }
            set { _ZZLOGON_ID = value; }
        }

        private string _UID_CODE = "";
        public string UID_CODE
        {
            get { return _UID_CODE; }
            set { _UID_CODE = value; }
        }
    }
}
