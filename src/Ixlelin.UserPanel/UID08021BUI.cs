/*
 * Handles one web request for the adjustment detail screen. It connects a view object, a business
 * object and the entity that travels between them. OnInit must run first: it loads the view from
 * the HTTP context and copies the database name, event arguments, status and logon id into the
 * base class and the business object. Process opens a writable transaction, passes it to the
 * business object and calls base.Process inside try/catch, so any failure is rolled back and the
 * transaction is always closed. The add, update, default and delete handlers commit only when the
 * returned entity has no exceptions, and then copy that entity and its status into the view.
 * Render pulls values back from the view and writes the HTML.
 */
using System;
using Dot.StreamObject;
using Ixlelin.Framework;
using Ixlelin.Framework.UI;
using Ixlelin.Framework.Business;
using Ixlelin.Framework.Util;
 
using System.Web;
using System.Web.UI;
namespace Ixlelin.UserPanel
{
    public class UID08021BUI : Ixlelin.Framework.Business.BaseAction 
    {
        
        /// <summary>
        /// Every ZZTrace call in this class passes this tag, so all of its log lines appear under
        /// one name.
        /// </summary>
        private const string ZFILE_NAME = "UID08021BC";
    	/// <summary>
    	/// A single instance is used by OnRetrieve and OnUserDef. Values such as UDEF_CODE and the
    	/// Data entries stay on it between calls on the same object.
    	/// </summary>
    	private XEventArgs _XEventArgs = new XEventArgs();
        private const string IXLELIN_EDITION = "MIN";
        private UID08021BM _UID08021BM = new UID08021BM();

        private Ixlelin.Framework.UI.WebLookup objWebLookup = new Ixlelin.Framework.UI.WebLookup(); 
		private Ixlelin.Framework.UI.WebOption objWebOption = new Ixlelin.Framework.UI.WebOption(); 

        /// <summary>
        /// Only VIEW_STATUS is ever set on this panel, and only in the ACTIVETAB branch of
        /// OnRetrieve.
        /// </summary>
        private Ixlelin.Framework.UI.WebCellsPanel oWebWxfPanel = new Ixlelin.Framework.UI.WebCellsPanel();


        private ZZCaptions _Captions = new ZZCaptions();
	    private UID08021BV _UID08021BV = new UID08021BV();
		
		public UID08021BUI()
        {
        	

        }
        
        /// <summary>
        /// Prepares lookup or key data according to cDefined_Code, asks the business object to
        /// retrieve the record and shows the result. The panel slots "lookup", "column" and "stage"
        /// are written here so that a later ACTIVETAB call can restore them. No commit is made on
        /// this path.
        /// </summary>
        public override void OnRetrieve(string cDefined_Code)
        {
			_XEventArgs.UDEF_CODE =cDefined_Code;
			UID08021BE oUID08021BE = _UID08021BV.Entity;
        	string cPanels; 
        	Spliter oSpliter;
		    	
        	if (cDefined_Code == "LOOKUP")
            {
				// A non-empty web option names the column to search in. The special value
				// ZZLOOKUP_ANY_COLUMN widens the search to a fixed column list instead.
				if (_UID08021BV.ZZWebOption != "")
				{
					if (_UID08021BV.ZZWebOption != "ZZLOOKUP_ANY_COLUMN")
					{
						_XEventArgs.Data["LOOKUP_DATA"] = _UID08021BV.ZZLookup;
						_XEventArgs.Data["LOOKUP_COLUMN_NAME"] = _UID08021BV.ZZWebOption;

						_UID08021BV.ZZPanels["UID08021B","lookup"] = _UID08021BV.ZZLookup;
						_UID08021BV.ZZPanels["UID08021B","column"] = _UID08021BV.ZZWebOption;
					}
					else
					{
						// Each column is appended with a leading ';', so the list begins with a
						// separator: ";ADJDTLM.ADJ_NO;ADJDTLM.ADJ_DT;...;ADJDTLM.TRANS_RMK", which
						// is ten columns. The panel stores the marker ZZLOOKUP_ANY_COLUMN and not
						// this expanded list.
						cPanels = "";
						cPanels += ";ADJDTLM.ADJ_NO";
						cPanels += ";ADJDTLM.ADJ_DT";
						cPanels += ";ADJDTLM.ITEM_NO";
						cPanels += ";ADJDTLM.UOM_CODE";
						cPanels += ";ADJDTLM.TRANS_UDFX1";
						cPanels += ";ADJDTLM.TRANS_UDFX3";
						cPanels += ";ADJDTLM.TRANS_UDFX4";
						cPanels += ";ADJDTLM.REFX_NO";
						cPanels += ";ADJDTLM.REASN_CODE";
						cPanels += ";ADJDTLM.TRANS_RMK";
						_XEventArgs.Data["LOOKUP_DATA"] = _UID08021BV.ZZLookup;
						_XEventArgs.Data["LOOKUP_COLUMN_NAME"] = cPanels;

						_UID08021BV.ZZPanels["UID08021B","lookup"] = _UID08021BV.ZZLookup;
						_UID08021BV.ZZPanels["UID08021B","column"] = "ZZLOOKUP_ANY_COLUMN";
					}
				}
				else
				{
					// With no web option, the search falls back to column ADJ_DT, while the panel
					// keeps the empty option.
					_XEventArgs.Data["LOOKUP_DATA"] = _UID08021BV.ZZLookup;
					_XEventArgs.Data["LOOKUP_COLUMN_NAME"] = "ADJ_DT";

					_UID08021BV.ZZPanels["UID08021B","lookup"] = _UID08021BV.ZZLookup;
					_UID08021BV.ZZPanels["UID08021B","column"] = _UID08021BV.ZZWebOption;
				}
            }
            else if (cDefined_Code == "PICKUP")
            {
				// The event options arrive in PK_DATA's format: Base64 pairs joined by '|', each
				// decoding to "NAME=value". Both key parts are taken from that text.
				oSpliter = new Spliter(_UID08021BV.ZZEventOpts);
				oSpliter.Separator ='|';
				oSpliter.Separatorb ='=';
				oSpliter.DecodeBase64 =true;
				oSpliter.Split();

				oUID08021BE.ADJ_NO = oSpliter["ADJ_NO"];
				oUID08021BE.ADJ_DT = oSpliter["ADJ_DT"];

            }
            else if (cDefined_Code== "ACTIVETAB")
            {
				// Restores the lookup text, column, stage and view status that earlier calls saved
				// under the "UID08021B" panel.
				_UID08021BV.ZZLookup = _UID08021BV.ZZPanels["UID08021B","lookup"];
				_UID08021BV.ZZWebOption = _UID08021BV.ZZPanels["UID08021B","column"];
				_UID08021BV.ZZEventStage = _UID08021BV.ZZPanels["UID08021B","stage"];
				oWebWxfPanel.VIEW_STATUS = _UID08021BV.ZZPanels.getVContexts("UID08021B","view_status");
                oUID08021BE.ADJ_NO =  _UID08021BV.ZZPanels["UID08021A","XADJ_NO"];
            }			

	        // This line runs for every code. ADJ_NO set by PICKUP or ACTIVETAB is replaced by the
	        // value stored under panel "UID08021A", key "XADJ_NO", while ADJ_DT from PICKUP is
	        // kept.
	        oUID08021BE.ADJ_NO =  _UID08021BV.ZZPanels["UID08021A","XADJ_NO"];
			
			ZZTrace.Debug(ZFILE_NAME,"...123456...DATA_STATUS_CODE1 ");
			UID08021BE _Entity_Last = _UID08021BM.Retrieves(_XEventArgs, oUID08021BE);	

			ZZTrace.Debug(ZFILE_NAME,"...123456...DATA_STATUS_CODE2 " + _Entity_Last.DATA_STATUS_CODE);

			foreach (LogisticException oLogisticException in _Entity_Last.Exceptions)
			{
				ZZTrace.Debug(ZFILE_NAME,"...123456...Exceptions " + oLogisticException.Name + " - " + oLogisticException.Logistic +" - " + oLogisticException.Refx);
			}
			ZZTrace.Debug(ZFILE_NAME,"...123456...Count " + _Entity_Last.Exceptions.Count);
			ZZTrace.Debug(ZFILE_NAME,_Entity_Last.ADJ_NO);
			ZZTrace.Debug(ZFILE_NAME,_Entity_Last.ADJ_DT);
			
			// In both branches the view takes the new entity and status only when the status is
			// "Verified". Otherwise the view keeps its previous entity, though its exceptions are
			// still replaced below.
			if (cDefined_Code == "LOOKUP" )
			{
				if (_Entity_Last.DATA_STATUS_CODE=="Verified")
				{
					_UID08021BV.Entity = _Entity_Last;
					_UID08021BV.ZZVIEW_STATUS_CODE = _UID08021BV.ZZEventStatus;
					_UID08021BV.ZZVIEW_STAGEU_CODE = _UID08021BV.ZZEventStage;
				}
			}
			else
			{
				if (_Entity_Last.DATA_STATUS_CODE=="Verified")
				{
					_UID08021BV.Entity = _Entity_Last;
					_UID08021BV.ZZVIEW_STATUS_CODE = _UID08021BV.ZZEventStatus;
					_UID08021BV.ZZVIEW_STAGEU_CODE = _UID08021BV.ZZEventStage;
				}
			}
			
            // This runs whatever the status, so the view always shows the exceptions from this
            // retrieve, including an empty list.
            _UID08021BV.Exceptions = _Entity_Last.Exceptions;			
        }


        public override void OnDefault()
        {
            // The returned entity is committed and shown only when its exception list is empty.
            // Otherwise the view keeps its current entity, and the exceptions are reported without
            // a commit.
            UID08021BE _Entity_Last = _UID08021BM.Default(_UID08021BV.Entity);
			if (_Entity_Last.Exceptions.Count == 0)
			{
			    base.Trans.Commit();	
				_UID08021BV.Entity = _Entity_Last;
				_UID08021BV.ZZVIEW_STATUS_CODE = _UID08021BV.ZZEventStatus;
				_UID08021BV.ZZVIEW_STAGEU_CODE = _UID08021BV.ZZEventStage;
			}
            _UID08021BV.Exceptions = _Entity_Last.Exceptions;
        }
        
        public override void OnUpdate()
        {
            UID08021BE _Entity_Last = _UID08021BM.Update(_UID08021BV.Entity);

			ZZTrace.Debug(ZFILE_NAME,"...123456...DATA_STATUS_CODE2 " + _Entity_Last.DATA_STATUS_CODE);

			foreach (LogisticException oLogisticException in _Entity_Last.Exceptions)
			{
				ZZTrace.Debug(ZFILE_NAME,"...123456...Exceptions " + oLogisticException.Name + " - " + oLogisticException.Logistic +" - " + oLogisticException.Refx);
			}
			ZZTrace.Debug(ZFILE_NAME,"...123456...Count " + _Entity_Last.Exceptions.Count);

			if (_Entity_Last.Exceptions.Count == 0)
			{
			    base.Trans.Commit();	
				_UID08021BV.Entity = _Entity_Last;
				_UID08021BV.ZZVIEW_STATUS_CODE = _UID08021BV.ZZEventStatus;
				_UID08021BV.ZZVIEW_STAGEU_CODE = _UID08021BV.ZZEventStage;
			}
            _UID08021BV.Exceptions = _Entity_Last.Exceptions;
        }

        public override void OnAddNew()
        {
            UID08021BE _Entity_Last = _UID08021BM.AddNew(_UID08021BV.Entity);

			ZZTrace.Debug(ZFILE_NAME,"...123456...DATA_STATUS_CODE2 " + _Entity_Last.DATA_STATUS_CODE);

			foreach (LogisticException oLogisticException in _Entity_Last.Exceptions)
			{
				ZZTrace.Debug(ZFILE_NAME,"...123456...Exceptions " + oLogisticException.Name + " - " + oLogisticException.Logistic +" - " + oLogisticException.Refx);
			}
			ZZTrace.Debug(ZFILE_NAME,"...123456...Count " + _Entity_Last.Exceptions.Count);

			if (_Entity_Last.Exceptions.Count == 0)
			{
			    base.Trans.Commit();	
				_UID08021BV.Entity = _Entity_Last;
				_UID08021BV.ZZVIEW_STATUS_CODE = _UID08021BV.ZZEventStatus;
				_UID08021BV.ZZVIEW_STAGEU_CODE = _UID08021BV.ZZEventStage;
			}
            _UID08021BV.Exceptions = _Entity_Last.Exceptions;
            
        }
        
        public override void OnDelete()
        {
            // After a clean delete and commit, OnRetrieve("NEXT") reloads the screen. "NEXT"
            // matches none of its branches, so only the panel-stored ADJ_NO is used as the key and
            // UDEF_CODE becomes "NEXT". The assignment at the end then replaces the exceptions
            // that OnRetrieve set with those of the delete.
            UID08021BE _Entity_Last = _UID08021BM.Delete(_UID08021BV.Entity);
			if (_Entity_Last.Exceptions.Count == 0)
			{
			    base.Trans.Commit();	
			    OnRetrieve("NEXT");
				_UID08021BV.ZZVIEW_STATUS_CODE = _UID08021BV.ZZEventStatus;
				_UID08021BV.ZZVIEW_STAGEU_CODE = _UID08021BV.ZZEventStage;
			}
            _UID08021BV.Exceptions = _Entity_Last.Exceptions;
        }
        
		/// <summary>
		/// Forwards a custom action to the business object, with the action code, current view
		/// status and sender "UID08021B" in the event arguments. It never commits, so the outcome
		/// rests on the transaction handling in Process.
		/// </summary>
		public override void OnUserDef(string cAction_Code, string cDefined_Code)
		{
			_XEventArgs.UDEF_CODE =cDefined_Code;

			_XEventArgs.Events = cAction_Code;
			_XEventArgs.STATUS_CODE = _UID08021BV.ZZVIEW_STATUS_CODE;
			_XEventArgs.Sender = "UID08021B";

			UID08021BE _Entity_Last = _UID08021BM.UserDefine(_XEventArgs, _UID08021BV.Entity);
			if (_Entity_Last.Exceptions.Count == 0)
			{
				_UID08021BV.Entity = _Entity_Last;
				_UID08021BV.ZZVIEW_STATUS_CODE = _UID08021BV.ZZEventStatus;
				_UID08021BV.ZZVIEW_STAGEU_CODE = _UID08021BV.ZZEventStage;
				ZZTrace.Debug(ZFILE_NAME,cAction_Code + "," + cDefined_Code);
			}
            _UID08021BV.Exceptions = _Entity_Last.Exceptions;			
		}	

        public override void Process()
        {
		    
            try
            {
                try
                {
                    // A new writable transaction is opened for each request, and the business
                    // object must receive it before Initialize and before base.Process runs any
                    // handler.
                    base.Trans = new StreamContext(base.DbName);
	                base.Trans.Writeable=true; 
	                
	                _UID08021BM.Trans = base.Trans;
					_UID08021BM.ZZLiveBlock = _UID08021BV.ZZLiveBlock;
					_UID08021BM.Initialize();
	                		 
					base.Process();
										
					ZZTrace.Debug(ZFILE_NAME,"Process");
                }
                catch (LogisticException logisticException)
                {
                    // Rules failures are shown to the user and the transaction is rolled back. A
                    // failing rollback is only logged, so the original error stays the one
                    // reported.
                    _UID08021BV.Exceptions.Add(logisticException);
                    ZZTrace.Error(ZFILE_NAME, logisticException);
                    try
                    {
                        base.Trans.RollBack();
                    }
                    catch (Exception r)
                    {
                        ZZTrace.Error(ZFILE_NAME, r);
                    }
               }
                catch (Exception e)
                {
                    // Any other exception is wrapped as a LogisticException with name "UID08021B"
                    // and type "SystemError", so the view shows it alongside the rules errors.
                    _UID08021BV.Exceptions.Add(new LogisticException("UID08021B", "SystemError", e.Message));
                    ZZTrace.Error(ZFILE_NAME, e);

                    try
                    {
                        base.Trans.RollBack();
                    }
                    catch (Exception r)
                    {
                        ZZTrace.Error(ZFILE_NAME, r);
                    }
                }
            }
            finally
            {
                // Close runs on success and on failure, after any commit or rollback done above.
                base.Trans.Close();
				ZZTrace.Debug(ZFILE_NAME,"Finally");
            }
        }

	    public override void OnInit(HttpContext objHttpContext) 
	    {       
	    	// The view must be initialized first, because each following line reads values that
	    	// its OnInit fills from the HTTP context. setValue runs last, after the base class and
	    	// business object have what they need.
	    	_UID08021BV.OnInit(objHttpContext);
			base.DbName = _UID08021BV.DbName;
            base.ZZEventArgs = _UID08021BV.ZZEventArgs;
            base.ZZVIEW_STATUS_CODE = _UID08021BV.ZZVIEW_STATUS_CODE;
            _UID08021BM.ZZLOGON_ID = _UID08021BV.ZZLOGON_ID;

			_UID08021BV.setValue();
			
        }
        

        public override void Render(HtmlTextWriter objTextWriter)
        {
            // getValue comes before Render so that the view gathers its current values before it
            // writes any HTML.
            _UID08021BV.getValue();
            _UID08021BV.Render(objTextWriter);
        }
    }
}
