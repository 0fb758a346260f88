/*
 * Handles the detail rows of an adjustment: ADJDTLM rows, each tied to an ADJHDTM header by ADJ_NO
 * and found by the ADJ_NO plus ADJ_DT pair. Initialize must run first, because it passes the
 * inherited ZZLiveBlock, Trans and ZZLOGON_ID to the helper objects. AddNew, Update and Delete
 * follow the same order: check the user's right, confirm the header exists and is not in status
 * "C", then validate and write. Most failures are added to _Entity.Exceptions and the entity is
 * returned, but the header check throws. Every lookup reuses the objRetrieveEntity, objCondition
 * and objEntityContainer fields and switches _DataPermission.TABLE_NAME, so the instance holds
 * state between calls.
 */
using System;
using System.Reflection;
using System.Web;
using System.Collections.Generic;

using Ixlelin.Framework;
using Ixlelin.Framework.Business;
using Ixlelin.Framework.Util;
using Dot.StreamObject;

namespace Ixlelin.UserPanel
{
    /*******Beginning of Implementation******/

    public class UID08021BM : BLogic
    {
        /// <summary>
        /// Tag passed as the first argument to every ZZTrace.Debug call in this class, so trace
        /// lines can be traced back here.
        /// </summary>
        private const string ZFILE_NAME         = "UID08021BM";
	private const string IXLELIN_EDITION       = "MIN";
	/// <summary>
	/// Shared scratch fields that every lookup overwrites. After any method returns, they hold only
	/// the last query built, so nothing should read them across calls.
	/// </summary>
	private CriteriaRetrieve	    objRetrieveEntity;
	private List<EntityObject>	objEntityContainer;
	private Condition		    objCondition;

	/// <summary>
	/// Supplies the per-field values used by Default. It only gets its transaction and logon in
	/// Initialize.
	/// </summary>
	private ZZDefault       objDefault              = new ZZDefault();
        /// <summary>
        /// Adds access filters to query conditions and supplies the security codes stamped in
        /// AddNew. Its TABLE_NAME is reassigned before most lookups and keeps the last value set.
        /// </summary>
        private ZZDataPermission _DataPermission        = new ZZDataPermission();
        /// <summary>
        /// Answers the ACCESS, ADDNEW, UPDATE and DELETE right checks made at the top of the public
        /// methods, all against the screen code "UID08021B".
        /// </summary>
        private ZZDocsPermission _DocsPermission        = new ZZDocsPermission();
	/// <summary>
	/// Read only in Retrieves, for the ZZOrderByAsc flag that sets the sort direction.
	/// </summary>
	private ZZSetting 	    _Setting                = new ZZSetting();
        /// <summary>
        /// Turns the ZADD_DATE and ZCHG_DATE values of a row into the UZADD_DATE and UZCHG_DATE
        /// strings on the entity.
        /// </summary>
        private XConvert            _Convert                = new XConvert();

      //////////////////////////////////////////////////////////////////////////
        public UID08021BM() : base()
        {
            // The defaults helper is keyed by this screen code. The same literal appears in the
            // right checks and in the serial prefix below, so a change must be made in every
            // place.
            objDefault.UID_CODE = "UID08021B";
        }

        /// <summary>
        /// Must be called after the base class has set ZZLiveBlock, Trans and ZZLOGON_ID, and
        /// before any other method. The helpers receive these values only here, and _DataPermission
        /// computes its rights for ADJDTLM once here.
        /// </summary>
        public void Initialize()
        {
            objDefault.ZZLiveBlock = ZZLiveBlock;
            objDefault.Trans = Trans;
            objDefault.ZZLOGON_ID = ZZLOGON_ID;

            _Convert.ZZLiveBlock = ZZLiveBlock;
            _Convert.Trans = Trans;

            _DataPermission.ZZLiveBlock     = ZZLiveBlock;
            _DataPermission.Trans           = Trans;
            // ADJDTLM is the table this class writes. DataAccessRight is run for it now, and
            // AddNew runs it again after its lookups have switched TABLE_NAME to other tables.
            _DataPermission.TABLE_NAME      = "ADJDTLM";
            _DataPermission.ZZLOGON_ID      = ZZLOGON_ID;
            _DataPermission.DataAccessRight();

            _DocsPermission.ZZLiveBlock     = ZZLiveBlock;
            _DocsPermission.Trans           = Trans;

            // _Setting gets only the logon and the transaction; it is not given ZZLiveBlock.
            _Setting.ZZLOGON_ID = ZZLOGON_ID;
            _Setting.Trans = Trans;
        }

      //////////////////////////////////////////////////////////////////////////
        public UID08021BE Verify(UID08021BE _Entity)
        {
            // Both keys are trimmed in place, so " A01 " is looked up as "A01" and is stored that
            // way by the caller. Both must be non-null on entry, because Trim is called before any
            // null check.
            _Entity.ADJ_NO = _Entity.ADJ_NO.Trim();
            _Entity.ADJ_DT = _Entity.ADJ_DT.Trim();	

	    // First pass: the required fields. Each missing one adds its own DataMiss exception and
	    // checking goes on, so an entity lacking ITEM_NO and REASN_CODE comes back with two
	    // entries. ADJ_DT is not required here.
	    if (Util.IsNullOrEmpty(_Entity.ADJ_NO))
            {
                _Entity.Exceptions.Add(new LogisticException("ADJ_NO","DataMiss",""));
            }
		
            if (Util.IsNullOrEmpty(_Entity.ITEM_NO))
            {
                _Entity.Exceptions.Add(new LogisticException("ITEM_NO","DataMiss",""));
            }

            if (Util.IsNullOrEmpty(_Entity.UOM_CODE))
            {
                _Entity.Exceptions.Add(new LogisticException("UOM_CODE","DataMiss",""));
            }

            if (Util.IsNullOrEmpty(_Entity.TRANS_QTY))
            {
                _Entity.Exceptions.Add(new LogisticException("TRANS_QTY","DataMiss",""));
            }

            if (Util.IsNullOrEmpty(_Entity.REFX_NO))
            {
                _Entity.Exceptions.Add(new LogisticException("REFX_NO","DataMiss",""));
            }

            if (Util.IsNullOrEmpty(_Entity.REASN_CODE))
            {
                _Entity.Exceptions.Add(new LogisticException("REASN_CODE","DataMiss",""));
            }
		

		    // Second pass: each filled code must match a row. The pattern is a Top 1 query, an
		    // access condition for that table, and then the stored value copied back onto the
		    // entity when the row is Verified. A missing row and an unverified row both give
		    // DataNotFd with the entered value. An empty ADJ_NO already got DataMiss above and
		    // skips this lookup, so each field reports at most one problem from each pass.
		    if (!Util.IsNullOrEmpty(_Entity.ADJ_NO))
		    {
			    objRetrieveEntity		    = new CriteriaRetrieve(typeof(Ixlelin.Entity.ADJHDTMEntity));
			    objRetrieveEntity.Top		    = 1;
			    objCondition			    = objRetrieveEntity.NewCondition();
			    objCondition.Equals("ADJ_NO",	    _Entity.ADJ_NO);

			    // TABLE_NAME is switched before AccessCondition and stays "ADJHDTM" after this
			    // block until the next switch.
			    _DataPermission.TABLE_NAME		= "ADJHDTM";
			    _DataPermission.AccessCondition(objCondition);		
			
			    objEntityContainer		= Trans.RetrieveEntitys(objRetrieveEntity);
			    if ( objEntityContainer.Count==0)
			    {
			        _Entity.Exceptions.Add(new LogisticException("ADJ_NO", "DataNotFd", _Entity.ADJ_NO));
			    }
			    else
			    {
                    Ixlelin.Entity.ADJHDTMEntity _ADJHDTM = (Ixlelin.Entity.ADJHDTMEntity)objEntityContainer[0];
				    if ( _ADJHDTM.Verified )
				    {
					    _Entity.ADJ_NO		    = _ADJHDTM.ADJ_NO;
				    }
				    else
				    {
					    _Entity.Exceptions.Add(new LogisticException("ADJ_NO", "DataNotFd", _Entity.ADJ_NO));
				    }

			    }
			    
		    }

		    // The item code must exist in PARTBLM. On success the entity takes the stored ITEM_NO,
		    // but no item names or unit are copied here; Default and the write methods do that.
		    if (!Util.IsNullOrEmpty(_Entity.ITEM_NO))
		    {
			    objRetrieveEntity		    = new CriteriaRetrieve(typeof(Ixlelin.Entity.PARTBLMEntity));
			    objRetrieveEntity.Top		    = 1;
			    objCondition			    = objRetrieveEntity.NewCondition();
			    objCondition.Equals("ITEM_NO",	_Entity.ITEM_NO);

			    _DataPermission.TABLE_NAME		= "PARTBLM";
			    _DataPermission.AccessCondition(objCondition);		
			
			    objEntityContainer		= Trans.RetrieveEntitys(objRetrieveEntity);
			    if ( objEntityContainer.Count==0)
			    {
			        _Entity.Exceptions.Add(new LogisticException("ITEM_NO", "DataNotFd", _Entity.ITEM_NO));
			    }
			    else
			    {
                    Ixlelin.Entity.PARTBLMEntity _PARTBLM = (Ixlelin.Entity.PARTBLMEntity)objEntityContainer[0];
				    if ( _PARTBLM.Verified )
				    {
					    _Entity.ITEM_NO		    = _PARTBLM.ITEM_NO;
				    }
				    else
				    {
					    _Entity.Exceptions.Add(new LogisticException("ITEM_NO", "DataNotFd", _Entity.ITEM_NO));
				    }

			    }
			    
		    }

		
		    if (!Util.IsNullOrEmpty(_Entity.ITEM_NO))
		    {
			    objRetrieveEntity		    = new CriteriaRetrieve(typeof(Ixlelin.Entity.PARTBLMEntity));
			    objRetrieveEntity.Top		    = 1;
			    objCondition			    = objRetrieveEntity.NewCondition();
			    objCondition.Equals("ITEM_NO",	_Entity.ITEM_NO);

			    _DataPermission.TABLE_NAME		= "PARTBLM";
			    _DataPermission.AccessCondition(objCondition);		
			
			    objEntityContainer		= Trans.RetrieveEntitys(objRetrieveEntity);
			    if ( objEntityContainer.Count==0)
			    {
			        _Entity.Exceptions.Add(new LogisticException("ITEM_NO", "DataNotFd", _Entity.ITEM_NO));
			    }
			    else
			    {
                    Ixlelin.Entity.PARTBLMEntity _PARTBLM = (Ixlelin.Entity.PARTBLMEntity)objEntityContainer[0];
				    if ( _PARTBLM.Verified )
				    {
					    _Entity.ITEM_NO		    = _PARTBLM.ITEM_NO;
				    }
				    else
				    {
					    _Entity.Exceptions.Add(new LogisticException("ITEM_NO", "DataNotFd", _Entity.ITEM_NO));
				    }

			    }
			    
		    }

		    // The unit is matched by UOM_CODE alone in UOMTBLM.
		    if (!Util.IsNullOrEmpty(_Entity.UOM_CODE))
		    {
			    objRetrieveEntity		    = new CriteriaRetrieve(typeof(Ixlelin.Entity.UOMTBLMEntity));
			    objRetrieveEntity.Top		    = 1;
			    objCondition			    = objRetrieveEntity.NewCondition();
			    objCondition.Equals("UOM_CODE",	_Entity.UOM_CODE);

			    _DataPermission.TABLE_NAME		= "UOMTBLM";
			    _DataPermission.AccessCondition(objCondition);		
			
			    objEntityContainer		= Trans.RetrieveEntitys(objRetrieveEntity);
			    if ( objEntityContainer.Count==0)
			    {
			        _Entity.Exceptions.Add(new LogisticException("UOM_CODE", "DataNotFd", _Entity.UOM_CODE));
			    }
			    else
			    {
				    Ixlelin.Entity.UOMTBLMEntity _UOMTBLM = (Ixlelin.Entity.UOMTBLMEntity) objEntityContainer[0];
				    if ( _UOMTBLM.Verified )
				    {
					    _Entity.UOM_CODE		    = _UOMTBLM.UOM_CODE;
				    }
				    else
				    {
					    _Entity.Exceptions.Add(new LogisticException("UOM_CODE", "DataNotFd", _Entity.UOM_CODE));
				    }

			    }
			    
		    }

		
		    // The location in TRANS_UDFX1 is matched on both LOC_CODE and the entity's WH_CODE.
		    // For example, "L1" with WH_CODE "W2" fails if L1 is stored only under W1. On success
		    // both fields are overwritten from the row.
		    if (!Util.IsNullOrEmpty(_Entity.TRANS_UDFX1))
		    {
			    objRetrieveEntity		    = new CriteriaRetrieve(typeof(Ixlelin.Entity.WHLOCTMEntity));
			    objRetrieveEntity.Top		    = 1;
			    objCondition			    = objRetrieveEntity.NewCondition();
			    objCondition.Equals("LOC_CODE",	_Entity.TRANS_UDFX1);
			    objCondition.Equals("WH_CODE",	    _Entity.WH_CODE);

			    _DataPermission.TABLE_NAME		= "WHLOCTM";
			    _DataPermission.AccessCondition(objCondition);		
			
			    objEntityContainer		= Trans.RetrieveEntitys(objRetrieveEntity);
			    if ( objEntityContainer.Count==0)
			    {
			        _Entity.Exceptions.Add(new LogisticException("TRANS_UDFX1", "DataNotFd", _Entity.TRANS_UDFX1));
			    }
			    else
			    {
                    Ixlelin.Entity.WHLOCTMEntity _WHLOCTM = (Ixlelin.Entity.WHLOCTMEntity)objEntityContainer[0];
				    if ( _WHLOCTM.Verified )
				    {
					    _Entity.TRANS_UDFX1 = _WHLOCTM.LOC_CODE;
					    _Entity.WH_CODE	    = _WHLOCTM.WH_CODE;
				    }
				    else
				    {
					    _Entity.Exceptions.Add(new LogisticException("TRANS_UDFX1", "DataNotFd", _Entity.TRANS_UDFX1));
				    }

			    }
			    
		    }

		
		    // TRANS_UDFX3 is optional and is checked only when filled, against COLORTM.COLOR_CODE.
		    if (!Util.IsNullOrEmpty(_Entity.TRANS_UDFX3))
		    {
			    objRetrieveEntity		    = new CriteriaRetrieve(typeof(Ixlelin.Entity.COLORTMEntity));
			    objRetrieveEntity.Top		    = 1;
			    objCondition			    = objRetrieveEntity.NewCondition();
			    objCondition.Equals("COLOR_CODE",	_Entity.TRANS_UDFX3);

			    _DataPermission.TABLE_NAME		= "COLORTM";
			    _DataPermission.AccessCondition(objCondition);		
			
			    objEntityContainer		= Trans.RetrieveEntitys(objRetrieveEntity);
			    if ( objEntityContainer.Count==0)
			    {
			        _Entity.Exceptions.Add(new LogisticException("TRANS_UDFX3", "DataNotFd", _Entity.TRANS_UDFX3));
			    }
			    else
			    {
				    Ixlelin.Entity.COLORTMEntity _COLORTM = (Ixlelin.Entity.COLORTMEntity) objEntityContainer[0];
				    if ( _COLORTM.Verified )
				    {
					    _Entity.TRANS_UDFX3		    = _COLORTM.COLOR_CODE;
				    }
				    else
				    {
					    _Entity.Exceptions.Add(new LogisticException("TRANS_UDFX3", "DataNotFd", _Entity.TRANS_UDFX3));
				    }

			    }
			    
		    }

		    // TRANS_UDFX4 is optional and is checked only when filled, against SIZECDM.SIZE_CODE.
		    if (!Util.IsNullOrEmpty(_Entity.TRANS_UDFX4))
		    {
			    objRetrieveEntity		    = new CriteriaRetrieve(typeof(Ixlelin.Entity.SIZECDMEntity));
			    objRetrieveEntity.Top		    = 1;
			    objCondition			    = objRetrieveEntity.NewCondition();
			    objCondition.Equals("SIZE_CODE",	_Entity.TRANS_UDFX4);

			    _DataPermission.TABLE_NAME		= "SIZECDM";
			    _DataPermission.AccessCondition(objCondition);		
			
			    objEntityContainer		= Trans.RetrieveEntitys(objRetrieveEntity);
			    if ( objEntityContainer.Count==0)
			    {
			        _Entity.Exceptions.Add(new LogisticException("TRANS_UDFX4", "DataNotFd", _Entity.TRANS_UDFX4));
			    }
			    else
			    {
				    Ixlelin.Entity.SIZECDMEntity _SIZECDM = (Ixlelin.Entity.SIZECDMEntity) objEntityContainer[0];
				    if ( _SIZECDM.Verified )
				    {
					    _Entity.TRANS_UDFX4		    = _SIZECDM.SIZE_CODE;
				    }
				    else
				    {
					    _Entity.Exceptions.Add(new LogisticException("TRANS_UDFX4", "DataNotFd", _Entity.TRANS_UDFX4));
				    }

			    }
			    
		    }

		
		    // The reason code is required, since the first pass adds DataMiss when it is empty.
		    // When it is filled it must also exist in REASNTM.
		    if (!Util.IsNullOrEmpty(_Entity.REASN_CODE))
		    {
			    objRetrieveEntity		    = new CriteriaRetrieve(typeof(Ixlelin.Entity.REASNTMEntity));
			    objRetrieveEntity.Top		    = 1;
			    objCondition			    = objRetrieveEntity.NewCondition();
			    objCondition.Equals("REASN_CODE", _Entity.REASN_CODE);

			    _DataPermission.TABLE_NAME		= "REASNTM";
			    _DataPermission.AccessCondition(objCondition);		
			
			    objEntityContainer		= Trans.RetrieveEntitys(objRetrieveEntity);
			    if ( objEntityContainer.Count==0)
			    {
			        _Entity.Exceptions.Add(new LogisticException("REASN_CODE", "DataNotFd", _Entity.REASN_CODE));
			    }
			    else
			    {
                    Ixlelin.Entity.REASNTMEntity _REASNTM = (Ixlelin.Entity.REASNTMEntity)objEntityContainer[0];
				    if ( _REASNTM.Verified )
				    {
					    _Entity.REASN_CODE		    = _REASNTM.REASN_CODE;
				    }
				    else
				    {
					    _Entity.Exceptions.Add(new LogisticException("REASN_CODE", "DataNotFd", _Entity.REASN_CODE));
				    }

			    }
			    
		    }


            // The same instance is returned after being changed in place. Callers check
            // Exceptions.Count to tell success from failure.
            return _Entity;
        }
      //////////////////////////////////////////////////////////////////////////
        public List<UID08021BE> Verify(List<UID08021BE> _Entitys)
        {
            // Verifies each entity in turn and collects them in input order. The returned list
            // holds the same instances, each with its own Exceptions, and one failing entity does
            // not stop the rest.
            List<UID08021BE> _Results = new List<UID08021BE>();
            foreach (UID08021BE _UDEntity in _Entitys)
            {
                _Results.Add(Verify(_UDEntity));
            }
        
            return _Results;
        }
      //////////////////////////////////////////////////////////////////////////
        public UID08021BE Default(UID08021BE _Entity)
        {
            // Each field is replaced by what objDefault.getDefault returns for the field's name
            // and its current value. ADJ_NO is not passed through the defaults, since it drives
            // the header lookup below.
            _Entity.ADJ_DT              = objDefault.getDefault("ADJ_DT",_Entity.ADJ_DT);
            _Entity.SERIAL_NO           = objDefault.getDefault("SERIAL_NO",_Entity.SERIAL_NO);
            _Entity.TRANS_CODE          = objDefault.getDefault("TRANS_CODE",_Entity.TRANS_CODE);
            _Entity.WH_CODE             = objDefault.getDefault("WH_CODE",_Entity.WH_CODE);
            _Entity.TRANS_DATE          = objDefault.getDefault("TRANS_DATE",_Entity.TRANS_DATE);
            _Entity.ITEM_NO             = objDefault.getDefault("ITEM_NO",_Entity.ITEM_NO);
            _Entity.ITEM_NAME01         = objDefault.getDefault("ITEM_NAME01",_Entity.ITEM_NAME01);
            _Entity.UOM_CODE            = objDefault.getDefault("UOM_CODE",_Entity.UOM_CODE);
            _Entity.ITEM_NAME02         = objDefault.getDefault("ITEM_NAME02",_Entity.ITEM_NAME02);
            _Entity.TRANS_UDFX1         = objDefault.getDefault("TRANS_UDFX1",_Entity.TRANS_UDFX1);       
            _Entity.TRANS_UDFX3         = objDefault.getDefault("TRANS_UDFX3",_Entity.TRANS_UDFX3);
            _Entity.TRANS_UDFX4         = objDefault.getDefault("TRANS_UDFX4",_Entity.TRANS_UDFX4);
            _Entity.TRANS_QTY           = objDefault.getDefault("TRANS_QTY",_Entity.TRANS_QTY);
            _Entity.UNIT_PRICE          = objDefault.getDefault("UNIT_PRICE",_Entity.UNIT_PRICE);
            _Entity.REFX_NO             = objDefault.getDefault("REFX_NO",_Entity.REFX_NO);      
            _Entity.REASN_CODE          = objDefault.getDefault("REASN_CODE",_Entity.REASN_CODE);      
            _Entity.TRANS_RMK           = objDefault.getDefault("TRANS_RMK",_Entity.TRANS_RMK);       

		
		    // Lookups that fail are silent here, unlike in Verify. A missing or unverified row
		    // simply leaves the defaulted values in place.
		    ZZTrace.Debug(ZFILE_NAME,"_Entity.ADJ_NO=" + _Entity.ADJ_NO);
		    if (!Util.IsNullOrEmpty(_Entity.ADJ_NO))
		    {
			    objRetrieveEntity                   = new CriteriaRetrieve(typeof(Ixlelin.Entity.ADJHDTMEntity));
			    objRetrieveEntity.Top               = 1;
			    objCondition                        = objRetrieveEntity.NewCondition();
			    objCondition.Equals("ADJ_NO",       _Entity.ADJ_NO);

			    _DataPermission.TABLE_NAME          = "ADJHDTM";
			    _DataPermission.AccessCondition(objCondition);		
			
                objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);
			    ZZTrace.Debug(ZFILE_NAME,"ADJHDTM" + objEntityContainer.Count);
			    if ( objEntityContainer.Count>0)
			    {
			        Ixlelin.Entity.ADJHDTMEntity _ADJHDTM = (Ixlelin.Entity.ADJHDTMEntity)objEntityContainer[0];
				    if ( _ADJHDTM.Verified )
				    {
					    // Header values overwrite the defaults applied above, so a defaulted
					    // WH_CODE, TRANS_CODE or TRANS_DATE gives way to the header's values
					    // whenever ADJ_NO finds a verified header.
					    _Entity.ADJ_NO		= _ADJHDTM.ADJ_NO;
					    // Default is the only method here that copies REFX_NO from the header.
					    // Retrieves, AddNew and Update copy only ADJ_NO, TRANS_CODE, TRANS_DATE
					    // and WH_CODE.
					    _Entity.REFX_NO		= _ADJHDTM.REFX_NO;
					    _Entity.TRANS_CODE	= _ADJHDTM.TRANS_CODE;
					    _Entity.TRANS_DATE	= _ADJHDTM.TRANS_DATE;
					    _Entity.WH_CODE		= _ADJHDTM.WH_CODE;
				    }
				    else
				    {
				    }

			    }
			    else
			    {
			    }
		    }
	
		
		    ZZTrace.Debug(ZFILE_NAME,"_Entity.ITEM_NO=" + _Entity.ITEM_NO);
		    // A verified item overwrites both item names and UOM_CODE. A unit set by the defaults
		    // above is replaced by the item's own unit.
		    if (!Util.IsNullOrEmpty(_Entity.ITEM_NO))
		    {
			    objRetrieveEntity			= new CriteriaRetrieve(typeof(Ixlelin.Entity.PARTBLMEntity));
			    objRetrieveEntity.Top		= 1;
			    objCondition				= objRetrieveEntity.NewCondition();
			    objCondition.Equals("ITEM_NO",		_Entity.ITEM_NO);

			    _DataPermission.TABLE_NAME		= "PARTBLM";
			    _DataPermission.AccessCondition(objCondition);		
			
			    objEntityContainer		= Trans.RetrieveEntitys(objRetrieveEntity);
			    ZZTrace.Debug(ZFILE_NAME,"PARTBLM" + objEntityContainer.Count);
			    if ( objEntityContainer.Count>0)
			    {
                    Ixlelin.Entity.PARTBLMEntity _PARTBLM = (Ixlelin.Entity.PARTBLMEntity)objEntityContainer[0];
				    if ( _PARTBLM.Verified )
				    {
					    _Entity.ITEM_NO		= _PARTBLM.ITEM_NO;
					    _Entity.ITEM_NAME01	= _PARTBLM.ITEM_NAME01;
					    _Entity.ITEM_NAME02	= _PARTBLM.ITEM_NAME02;
					    _Entity.UOM_CODE	= _PARTBLM.UOM_CODE;
				    }
				    else
				    {
				    }

			    }
			    else
			    {
			    }
		    }
		
            return _Entity;
        }
      //////////////////////////////////////////////////////////////////////////
        public List<UID08021BE> Default(List<UID08021BE> _Entitys)
        {
            // Applies the single-entity Default to each element in order and returns the same
            // instances in a new list.
            List<UID08021BE> _Results = new List<UID08021BE>();
            foreach (UID08021BE _UDEntity in _Entitys)
            {
                _Results.Add(Default(_UDEntity));
            }
        
            return _Results;
        }
      //////////////////////////////////////////////////////////////////////////
        public UID08021BE Search(XEventArgs objEventArgs,UID08021BE _Entity)
        {
            // Builds a grid of rows for the search screen. Without the ACCESS right it returns at
            // once with NotAccessRight, and the query is not run.
            string UID_CODE = "UID08021B";

            if (!_DocsPermission.AccessRight(UID_CODE, ZZLOGON_ID, "ACCESS")) {
                _Entity.Exceptions.Add(new LogisticException(UID_CODE,"NotAccessRight",""));
                return _Entity;
            }


            ZZCOLUMN _Column;
            ZZSQLStatement _SQLStatement= new ZZSQLStatement();
            _SQLStatement.Trans         = Trans;
            _SQLStatement.UID_CODE      = UID_CODE;
            _SQLStatement.ZZLiveBlock   = ZZLiveBlock;
            // Restrict is set to one more than the requested Top, so Top 20 gives 21. The
            // QueryRows below is given a fixed Top of 10.
            _SQLStatement.Restrict      = objEventArgs.Top + 1;
            // Process loads the query definition "QID08021B", and oZZQLite is read only after that
            // call.
            _SQLStatement.Process("QID08021B");

            ZZQLite oZZQLite = _SQLStatement.oZZQLite;
            // Up to three filter pairs come from the event data under T1/V1, T2/V2 and T3/V3. Make
            // must run after all of them and before SQLStatement is read.
            oZZQLite.AddXWhereClause("", objEventArgs.Data["T1"], objEventArgs.Data["V1"]);
            oZZQLite.AddXWhereClause("", objEventArgs.Data["T2"], objEventArgs.Data["V2"]);
            oZZQLite.AddXWhereClause("", objEventArgs.Data["T3"], objEventArgs.Data["V3"]);
            oZZQLite.Make();

            QueryRows _QryRows  = new QueryRows(Trans);
            _QryRows.CommandText= oZZQLite.SQLStatement;
            _QryRows.Top        = 10;
            _QryRows.Open();

            // The grid layout is declared in the same order as oZZQLite.AttributeMappings.
            // XDeclareFinal must come before the first AddNew.
            Wxf _Wxf            = new Wxf();
            _Wxf.XDeclareStart();
        
            string PK_DATA;
            object Data;

            foreach (AttributeMapping AttributeMapping in oZZQLite.AttributeMappings)
            {
                _Wxf.XDeclare(AttributeMapping);
            }
            _Wxf.XDeclareFinal();

            _Column         = new ZZCOLUMN();
            _Column.Trans   = Trans;

            // Fills one grid row per result row. Values are read by position i, so the mapping
            // order must match the column order of the query that was built.
            while (!_QryRows.EOF)
            {
                // PK_DATA is reset for each row, so keys do not carry over from the previous one.
                PK_DATA         = "";
                _Wxf.AddNew();

                int i=0;
                foreach (AttributeMapping AttributeMapping in oZZQLite.AttributeMappings)
                {
                    Data                = _QryRows[i];
                    _Wxf[AttributeMapping.Name] = Data;
					// Loads the column's metadata once per cell. PK_COLUMN_BIT then says whether
					// this column belongs to the key.
					_Column.getDefault(AttributeMapping.TableName, AttributeMapping.ColumnName);
					if (_Column.PK_COLUMN_BIT)
					{
						// Each key column adds a Base64 encoding of "COLUMN=value". Parts are
						// joined with "|", so a row with two key columns gives
						// "enc(ADJ_NO=A01)|enc(ADJ_DT=...)". A null value adds "COLUMN=" with
						// nothing after the equals sign.
						if (PK_DATA != "") PK_DATA += "|";
						PK_DATA += Ixlelin.Framework.Util.ZZGeneral.Base64Encoder(AttributeMapping.ColumnName + "=" + Data);
					}

		            i++;
                }
                _Wxf.PK_DATA    = PK_DATA;
                // Update commits the current grid row before the cursor moves to the next one.
                _Wxf.Update();

                _QryRows.MoveNext();
            }
            _QryRows.Close();
            
            // The grid is returned on the entity. No other entity field is changed by a search.
            _Entity.Wxf = _Wxf;
        
            return _Entity;	
        }
      //////////////////////////////////////////////////////////////////////////
        public UID08021BE Retrieves(XEventArgs objEventArgs,UID08021BE _Entity)
        {
            // Loads a single ADJDTLM row for screen navigation. UDEF_CODE picks the filter and
            // order on ADJ_DT, and only the first row of the result is used.
            string UID_CODE = "UID08021B";

            if (!_DocsPermission.AccessRight(UID_CODE, ZZLOGON_ID, "ACCESS")) {
                _Entity.Exceptions.Add(new LogisticException(UID_CODE,"NotAccessRight",""));
                return _Entity;
            }

		    List<UID08021BE> _Entitys                   = new List<UID08021BE>();
		    CriteriaRetrieve _RetrieveEntity            = new CriteriaRetrieve(typeof(Ixlelin.Entity.ADJDTLMEntity));
		    // The row count comes from the event args, but only _Container[0] is read below.
		    _RetrieveEntity.Top                         = objEventArgs.Top;
		    objCondition                                = _RetrieveEntity.NewCondition();
		
		    // The ZZOrderByAsc setting, defaulting to "YES", flips every case. With ascending
		    // order and a current ADJ_DT of "0005", NEXT asks for ADJ_DT > "0005" in ascending
		    // order, so the first row is the next one. PREV asks for ADJ_DT < "0005" in descending
		    // order, so the first row is the one just before. LAST sorts in reverse, so its first
		    // row is the final one.
		    bool boolOrderByAsc                         = _Setting.getBoolean("ZZOrderByAsc", "YES");
		    switch(objEventArgs.UDEF_CODE)
		    {
			    case "FIRST":
				    _RetrieveEntity.OrderBy("ADJ_DT", boolOrderByAsc);
				    break;
			    case "LAST":
				    _RetrieveEntity.OrderBy("ADJ_DT", !boolOrderByAsc);
				    break;
			    case "NEXT":
				    // NEXT uses P_DATA as its anchor when it is non-empty and falls back to the
				    // current ADJ_DT otherwise.
				    if (_Entity.P_DATA == "")
				    {
					    if (boolOrderByAsc)
						    objCondition.GreaterThan("ADJ_DT", _Entity.ADJ_DT);
					    else
						    objCondition.LessThan("ADJ_DT", _Entity.ADJ_DT);
				    }
				    else
				    {
					    if (boolOrderByAsc)
						    objCondition.GreaterThan("ADJ_DT", _Entity.P_DATA);
					    else
						    objCondition.LessThan("ADJ_DT", _Entity.P_DATA);
				    }
				    _RetrieveEntity.OrderBy("ADJ_DT", boolOrderByAsc);
				    break;
			    // PREV always anchors on the current ADJ_DT; P_DATA is not consulted.
			    case "PREV":
				    if (boolOrderByAsc)			
					    objCondition.LessThan("ADJ_DT", _Entity.ADJ_DT);
				    else
					    objCondition.GreaterThan("ADJ_DT", _Entity.ADJ_DT);
				    _RetrieveEntity.OrderBy("ADJ_DT", !boolOrderByAsc);
				    break;
			    // CANCEL adds no ADJ_DT filter, so it reloads the first row in sort order, still
			    // limited by the ADJ_NO filter added after the switch.
			    case "CANCEL":
				    _RetrieveEntity.OrderBy("ADJ_DT", boolOrderByAsc);
				    break;
			    // LOOKUP_COLUMN_NAME is a list separated by semicolons. Appending ";" before Split
			    // leaves a trailing empty entry, which the loop skips. For example, "ITEM_NO;FOO"
			    // splits into ITEM_NO, FOO and an empty entry, and only ITEM_NO reaches
			    // Expression, because FOO is not an ADJDTLM property.
			    case "LOOKUP":
				    ZZTrace.Debug(ZFILE_NAME,"...LOOKUP_COLUMN_NAME...[" + objEventArgs.Data["LOOKUP_COLUMN_NAME"]);
				    ZZTrace.Debug(ZFILE_NAME,"...LOOKUP_DATA...[" + objEventArgs.Data["LOOKUP_DATA"]);
				    string _LOOKUP_COLUMN_NAME	= objEventArgs.Data["LOOKUP_COLUMN_NAME"];
				    string _LOOKUP_DATA		    = objEventArgs.Data["LOOKUP_DATA"];
			        _LOOKUP_COLUMN_NAME	        = _LOOKUP_COLUMN_NAME + ";";
				    string[] _LOOKUP_COLUMN_NAMES	= _LOOKUP_COLUMN_NAME.Split(';');
	
				    for (int i = 0; i < _LOOKUP_COLUMN_NAMES.Length; i++)
				    {
					    string _COLUMN_NAME		    = _LOOKUP_COLUMN_NAMES[i];
					    // Only names that IsADJDTLMColumn accepts reach Expression. The name is
					    // passed on as written, including any "ADJDTLM." prefix.
					    if (Util.IsNullOrEmpty(_COLUMN_NAME) || !IsADJDTLMColumn(_COLUMN_NAME))
					    {
						    continue;
					    }

					    // When the event data has more than one entry, each column's expression
					    // goes into a nested condition created from objCondition. Otherwise it is
					    // added to objCondition directly.
					    if (objEventArgs.Data.Count>1)
					    {
						    Condition ORCondition		= objCondition.NewCondition();
						    ORCondition.Expression(_COLUMN_NAME, _LOOKUP_DATA);
					    }
					    else
					    {
						    objCondition.Expression(_COLUMN_NAME, _LOOKUP_DATA);
					    }
				    }
				    _RetrieveEntity.OrderBy("ADJ_DT", boolOrderByAsc);
				    break;
			    case "ACTIVETAB":
				    // ACTIVETAB filters on ADJ_DT only when one is given.
				    if (_Entity.ADJ_DT != "")
				    {
					    objCondition.Equals("ADJ_DT", _Entity.ADJ_DT);
				    }
				    _RetrieveEntity.OrderBy("ADJ_DT", boolOrderByAsc);
				    break;
		    
			    // Any other code, an empty one included, does an exact match on whichever of
			    // ADJ_NO and ADJ_DT are filled.
			    default:
				    if (_Entity.ADJ_NO != "")
				    {
					    objCondition.Equals("ADJ_NO", _Entity.ADJ_NO);
				    }
				    if (_Entity.ADJ_DT != "")
				    {
					    objCondition.Equals("ADJ_DT", _Entity.ADJ_DT);
				    }
				    _RetrieveEntity.OrderBy("ADJ_DT", boolOrderByAsc);
				    break;
		    }
		    
		    // TABLE_NAME is not set here, so _DataPermission keeps whatever table name it was last
		    // given.
		    _DataPermission.AccessCondition(objCondition);

		    // Applied for every code, so FIRST, NEXT, PREV and LAST move only among the detail
		    // rows of the current ADJ_NO.
		    if (!Util.IsNullOrEmpty(_Entity.ADJ_NO)) objCondition.Equals("ADJ_NO", _Entity.ADJ_NO);
		
		
            List<Ixlelin.Entity.ADJDTLMEntity> _Container = Trans.RetrieveEntitys<Ixlelin.Entity.ADJDTLMEntity>(_RetrieveEntity);
		    
		    ZZTrace.Debug(ZFILE_NAME,"...123456...[" + _Container.Count);
		    // An empty result is reported by mode: NEXT gives DataEOF, PREV gives DataBOF, FIRST
		    // or LAST give DataBlank, and each returns early. LOOKUP and ACTIVETAB add no
		    // exception, and any other code changes only DATA_STATUS_CODE, for CANCEL. In every
		    // empty case the entity keeps the values it was passed.
		    if (_Container.Count==0 && objEventArgs.UDEF_CODE=="NEXT")
		    {
			    _Entity.Exceptions.Add(new LogisticException("ADJ_DT","DataEOF","DataEOF"));
			    return _Entity;
		    }
		    else if (_Container.Count==0 && objEventArgs.UDEF_CODE=="PREV")
		    {
			    _Entity.Exceptions.Add(new LogisticException("ADJ_DT","DataBOF","DataBOF"));
			    return _Entity;
		    }
		    else if (_Container.Count==0 && (objEventArgs.UDEF_CODE=="FIRST" || objEventArgs.UDEF_CODE=="LAST"))
		    {
			    _Entity.Exceptions.Add(new LogisticException("ADJ_DT","DataBlank","DataBlank"));
			    return _Entity;
		    }
		    else if (_Container.Count==0 && objEventArgs.UDEF_CODE=="LOOKUP")
		    {
		    }
		    else if (_Container.Count==0 && objEventArgs.UDEF_CODE=="ACTIVETAB")
		    {
			    return _Entity;
		    }
		    else if (_Container.Count==0)
		    {
			    if (objEventArgs.UDEF_CODE == "CANCEL")
			    {
                    _Entity.DATA_STATUS_CODE = "Verified";  
			    }
        	}
		    else
		    {
                // The first row is copied onto the entity. ZZTrace.IXLELIN_DEBUG_LOG is set
                // through the type name, so it is a static flag; it is set to true on each
                // successful retrieve and is not reset in this class.
                Ixlelin.Entity.ADJDTLMEntity _ADJDTLM           = _Container[0];
                ZZTrace.IXLELIN_DEBUG_LOG = true;
                _Entity.ADJ_NO              = _ADJDTLM.ADJ_NO;
                _Entity.ADJ_DT              = _ADJDTLM.ADJ_DT;
                _Entity.SERIAL_NO           = _ADJDTLM.SERIAL_NO;
                _Entity.ITEM_NO             = _ADJDTLM.ITEM_NO;
                _Entity.UOM_CODE            = _ADJDTLM.UOM_CODE;

                _Entity.TRANS_UDFX1         = _ADJDTLM.TRANS_UDFX1;
                _Entity.TRANS_UDFX3         = _ADJDTLM.TRANS_UDFX3;
                _Entity.TRANS_UDFX4         = _ADJDTLM.TRANS_UDFX4;
                _Entity.TRANS_QTY           = _ADJDTLM.TRANS_QTY;
                _Entity.UNIT_PRICE          = _ADJDTLM.UNIT_PRICE;
                _Entity.REFX_NO             = _ADJDTLM.REFX_NO;
                _Entity.REASN_CODE          = _ADJDTLM.REASN_CODE;
                _Entity.TRANS_RMK           = _ADJDTLM.TRANS_RMK;
                // Audit dates are turned into strings, and the six security codes are echoed so
                // the screen shows the stored row's values.
                _Entity.UZADD_DATE          = _Convert.ToDateTimeString(_ADJDTLM.ZADD_DATE);
                _Entity.UZADD_USER          = _ADJDTLM.ZADD_USER;
                _Entity.UZCHG_DATE          = _Convert.ToDateTimeString(_ADJDTLM.ZCHG_DATE);
                _Entity.UZCHG_USER          = _ADJDTLM.ZCHG_USER;
                _Entity.USECURITY_CODE1     = _ADJDTLM.ZSECURITY_CODE1;
                _Entity.USECURITY_CODE2     = _ADJDTLM.ZSECURITY_CODE2;
                _Entity.USECURITY_CODE3     = _ADJDTLM.ZSECURITY_CODE3;
                _Entity.USECURITY_CODE4     = _ADJDTLM.ZSECURITY_CODE4;
                _Entity.USECURITY_CODE5     = _ADJDTLM.ZSECURITY_CODE5;
                _Entity.USECURITY_CODE6     = _ADJDTLM.ZSECURITY_CODE6;

                ZZTrace.Debug(ZFILE_NAME,"_Entity.ADJ_NO=" + _Entity.ADJ_NO);
                // Header and item details are added as in Default, but REFX_NO keeps the detail
                // row's own value. Failed lookups leave the copied row values as they are.
                if (!Util.IsNullOrEmpty(_Entity.ADJ_NO))
                {
                    objRetrieveEntity                   = new CriteriaRetrieve(typeof(Ixlelin.Entity.ADJHDTMEntity));
                    objRetrieveEntity.Top               = 1;
                    objCondition                        = objRetrieveEntity.NewCondition();
                    objCondition.Equals("ADJ_NO",       _Entity.ADJ_NO);

                    _DataPermission.TABLE_NAME          = "ADJHDTM";
                    _DataPermission.AccessCondition(objCondition);		
			
                    objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);
                    ZZTrace.Debug(ZFILE_NAME,"ADJHDTM" + objEntityContainer.Count);
                    if ( objEntityContainer.Count>0)
                    {
                        Ixlelin.Entity.ADJHDTMEntity _ADJHDTM = (Ixlelin.Entity.ADJHDTMEntity)objEntityContainer[0];
                        if ( _ADJHDTM.Verified )
                        {
                            _Entity.ADJ_NO		= _ADJHDTM.ADJ_NO;
                            _Entity.TRANS_CODE	= _ADJHDTM.TRANS_CODE;
                            _Entity.TRANS_DATE	= _ADJHDTM.TRANS_DATE;
                            _Entity.WH_CODE		= _ADJHDTM.WH_CODE;
                        }
                        else
                        {
                        }

                    }
                    else
                    {
                    }
                }
	
		
                ZZTrace.Debug(ZFILE_NAME,"_Entity.ITEM_NO=" + _Entity.ITEM_NO);
                if (!Util.IsNullOrEmpty(_Entity.ITEM_NO))
                {
                    objRetrieveEntity			= new CriteriaRetrieve(typeof(Ixlelin.Entity.PARTBLMEntity));
                    objRetrieveEntity.Top		= 1;
                    objCondition				= objRetrieveEntity.NewCondition();
                    objCondition.Equals("ITEM_NO",		_Entity.ITEM_NO);

                    _DataPermission.TABLE_NAME		= "PARTBLM";
                    _DataPermission.AccessCondition(objCondition);		
			
                    objEntityContainer		= Trans.RetrieveEntitys(objRetrieveEntity);
                    ZZTrace.Debug(ZFILE_NAME,"PARTBLM" + objEntityContainer.Count);
                    if ( objEntityContainer.Count>0)
                    {
                        Ixlelin.Entity.PARTBLMEntity _PARTBLM = (Ixlelin.Entity.PARTBLMEntity)objEntityContainer[0];
                        if ( _PARTBLM.Verified )
                        {
                            _Entity.ITEM_NO		= _PARTBLM.ITEM_NO;
                            _Entity.ITEM_NAME01	= _PARTBLM.ITEM_NAME01;
                            _Entity.ITEM_NAME02	= _PARTBLM.ITEM_NAME02;
                            _Entity.UOM_CODE	= _PARTBLM.UOM_CODE;
                        }
                        else
                        {
                        }

                    }
                    else
                    {
                    }
                }
			
                // Set only when a row was found, marking the entity as loaded from storage.
                _Entity.DATA_STATUS_CODE = "Verified";  
            }

        	return _Entity;	
        }
      //////////////////////////////////////////////////////////////////////////
        public UID08021BE AddNew(UID08021BE _Entity)
        {
            // Without the ADDNEW right the method returns with NotAddnewRight, and nothing is read
            // or written.
            if (!_DocsPermission.AccessRight("UID08021B", ZZLOGON_ID, "ADDNEW")) {
                _Entity.Exceptions.Add(new LogisticException("UID08021B","NotAddnewRight",""));
                return _Entity;
            }

            // Before anything else is checked, the header is fetched by ADJ_NO with no access
            // condition. A missing header throws DataNotFd, and ODTP_STATUS "C" throws Posted.
            // These are thrown rather than added to Exceptions, so callers must catch them.
            _Entity.ATVT_CODE	= "ADDNEW";
            if (_Entity.ATVT_CODE == "ADDNEW")
            {			
                CriteriaRetrieve _RetrieveEntity            = new CriteriaRetrieve(typeof(Ixlelin.Entity.ADJHDTMEntity));
			    objCondition					            = _RetrieveEntity.NewCondition();
			    objCondition.Equals("ADJ_NO",                 _Entity.ADJ_NO);

                Ixlelin.Entity.ADJHDTMEntity _ADJHDTMEntity = (Ixlelin.Entity.ADJHDTMEntity) Trans.RetrieveEntity(_RetrieveEntity);
                if (_ADJHDTMEntity != null)
                {
                    if (_ADJHDTMEntity.ODTP_STATUS == "C")
                    {
                        throw new LogisticException("ADJ_NO","Posted",_Entity.ADJ_NO);
                    }
                } else {
                    throw new LogisticException("ADJ_NO","DataNotFd",_Entity.ADJ_NO);
                }
            }

            // Full validation. Any exception from Verify stops the insert, and the entity is
            // returned with its messages.
            _Entity = Verify(_Entity);
            if (_Entity.Exceptions.Count > 0){ return _Entity; }

		

		    Ixlelin.Entity.ADJDTLMEntity		    _ADJDTLM	    = new Ixlelin.Entity.ADJDTLMEntity();
		    // The key helper is linked to this ADJ_NO and prefixed with the screen code. getSerial
		    // for ADJDTLM yields LAST_NO, used as SERIAL_NO, and DT_NO, which replaces any ADJ_DT
		    // the caller sent.
		    ZZHDKeyLib		    _HDKeyLib	    = new ZZHDKeyLib();
		    _HDKeyLib.Trans		    = Trans;
		    _HDKeyLib.LNK_COLUMN("ADJ_NO"	, _Entity.ADJ_NO);
		    _HDKeyLib.LNK_COLUMN_VALUE	= _Entity.ADJ_NO;
		    _HDKeyLib.PREFIX_CODE		= "UID08021B";
		    _HDKeyLib.getSerial("ADJDTLM");
		    int	_SERIAL_NO		    =_HDKeyLib.LAST_NO;
		    _Entity.ADJ_DT				= _HDKeyLib.DT_NO;

		
		    _ADJDTLM.ADJ_NO = _Entity.ADJ_NO;
		    _ADJDTLM.ADJ_DT = _Entity.ADJ_DT;
		    // The row is loaded using the generated ADJ_NO and ADJ_DT. A Verified result is taken
		    // as that pair already existing, and the method stops with DataExist before anything
		    // is written.
		    Trans.RetrieveEntity(_ADJDTLM);
		    if (_ADJDTLM.Verified)
		    {
			    _Entity.Exceptions.Add(new LogisticException("ADJ_DT","DataExist" ,_Entity.ADJ_DT));
			    return _Entity;
		    }

		    // Only the add audit fields are set on a new row. ZCHG_DATE and ZCHG_USER are left as
		    // the new entity holds them.
		    _ADJDTLM.ZADD_DATE  = System.DateTime.Now;
		    _ADJDTLM.ZADD_USER  = ZZLOGON_ID;

		    // Rights are recomputed for ADJDTLM because the Verify lookups left TABLE_NAME on
		    // another table. ACCESS_AUTH then supplies the six security codes and SECURITY_RIGHT
		    // stamped on the row.
		    _DataPermission.TABLE_NAME                      = "ADJDTLM";
            _DataPermission.DataAccessRight();
        	
		    _ADJDTLM.ZSECURITY_CODE1                        = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE1");
		    _ADJDTLM.ZSECURITY_CODE2                        = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE2");
		    _ADJDTLM.ZSECURITY_CODE3                        = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE3");
		    _ADJDTLM.ZSECURITY_CODE4                        = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE4");
		    _ADJDTLM.ZSECURITY_CODE5                        = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE5");
		    _ADJDTLM.ZSECURITY_CODE6                        = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE6");
		    _ADJDTLM.ZSECURITY_RIGHT                        = _DataPermission.ACCESS_AUTH.getInteger("SECURITY_RIGHT");
		
            // Audit and security values are echoed onto the entity before the save, so the caller
            // sees what will be stored.
            _Entity.UZADD_DATE                              = _Convert.ToDateTimeString(_ADJDTLM.ZADD_DATE);
            _Entity.UZADD_USER                              = _ADJDTLM.ZADD_USER;
            _Entity.UZCHG_DATE                              = _Convert.ToDateTimeString(_ADJDTLM.ZCHG_DATE);
            _Entity.UZCHG_USER                              = _ADJDTLM.ZCHG_USER;
            _Entity.USECURITY_CODE1                         = _ADJDTLM.ZSECURITY_CODE1;
            _Entity.USECURITY_CODE2                         = _ADJDTLM.ZSECURITY_CODE2;
            _Entity.USECURITY_CODE3                         = _ADJDTLM.ZSECURITY_CODE3;
            _Entity.USECURITY_CODE4                         = _ADJDTLM.ZSECURITY_CODE4;
            _Entity.USECURITY_CODE5                         = _ADJDTLM.ZSECURITY_CODE5;
            _Entity.USECURITY_CODE6                         = _ADJDTLM.ZSECURITY_CODE6;

            _ADJDTLM.ADJ_NO     = _Entity.ADJ_NO;
            _ADJDTLM.ADJ_DT     = _Entity.ADJ_DT;
            // SERIAL_NO is copied here but overwritten below with the generated serial, so a
            // serial sent by the caller is never stored.
            _ADJDTLM.SERIAL_NO  = _Entity.SERIAL_NO;
            _ADJDTLM.ITEM_NO    = _Entity.ITEM_NO;
            _ADJDTLM.UOM_CODE   = _Entity.UOM_CODE;

            _ADJDTLM.TRANS_UDFX1    = _Entity.TRANS_UDFX1;
            _ADJDTLM.TRANS_UDFX3    = _Entity.TRANS_UDFX3;
            _ADJDTLM.TRANS_UDFX4    = _Entity.TRANS_UDFX4;
            _ADJDTLM.TRANS_QTY      = _Entity.TRANS_QTY;
            _ADJDTLM.UNIT_PRICE     = _Entity.UNIT_PRICE;
            _ADJDTLM.REFX_NO        = _Entity.REFX_NO;
            _ADJDTLM.REASN_CODE     = _Entity.REASN_CODE;
            _ADJDTLM.TRANS_RMK      = _Entity.TRANS_RMK;
		
		    _ADJDTLM.SERIAL_NO		        = _SERIAL_NO;
            _Entity.SERIAL_NO               = _SERIAL_NO;
		    // Writes the new row. The lookups after this only refresh the entity's header and item
		    // details and do not touch the saved row.
		    Trans.SaveChanges(_ADJDTLM);
		
		    ZZTrace.Debug(ZFILE_NAME,"_Entity.ADJ_NO=" + _Entity.ADJ_NO);
		    // Header and item details are added as in Retrieves, with REFX_NO left as entered.
		    // Failed lookups change nothing.
		    if (!Util.IsNullOrEmpty(_Entity.ADJ_NO))
		    {
			    objRetrieveEntity                   = new CriteriaRetrieve(typeof(Ixlelin.Entity.ADJHDTMEntity));
			    objRetrieveEntity.Top               = 1;
			    objCondition                        = objRetrieveEntity.NewCondition();
			    objCondition.Equals("ADJ_NO",       _Entity.ADJ_NO);

			    _DataPermission.TABLE_NAME          = "ADJHDTM";
			    _DataPermission.AccessCondition(objCondition);		
			
                objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);
			    ZZTrace.Debug(ZFILE_NAME,"ADJHDTM" + objEntityContainer.Count);
			    if ( objEntityContainer.Count>0)
			    {
                    Ixlelin.Entity.ADJHDTMEntity _ADJHDTM = (Ixlelin.Entity.ADJHDTMEntity)objEntityContainer[0];
				    if ( _ADJHDTM.Verified )
				    {
					    _Entity.ADJ_NO		        = _ADJHDTM.ADJ_NO;
					    _Entity.TRANS_CODE	        = _ADJHDTM.TRANS_CODE;
					    _Entity.TRANS_DATE	        = _ADJHDTM.TRANS_DATE;
					    _Entity.WH_CODE		        = _ADJHDTM.WH_CODE;
                    }
				    else
				    {
				    }

			    }
			    else
			    {
			    }
		    }
		
		
		    ZZTrace.Debug(ZFILE_NAME,"_Entity.ITEM_NO=" + _Entity.ITEM_NO);
		    if (!Util.IsNullOrEmpty(_Entity.ITEM_NO))
		    {
			    objRetrieveEntity			        = new CriteriaRetrieve(typeof(Ixlelin.Entity.PARTBLMEntity));
			    objRetrieveEntity.Top		        = 1;
			    objCondition				        = objRetrieveEntity.NewCondition();
			    objCondition.Equals("ITEM_NO",			_Entity.ITEM_NO);

			    _DataPermission.TABLE_NAME		    = "PARTBLM";
			    _DataPermission.AccessCondition(objCondition);		
			
			    objEntityContainer		            = Trans.RetrieveEntitys(objRetrieveEntity);
			    ZZTrace.Debug(ZFILE_NAME,"PARTBLM" + objEntityContainer.Count);
			    if ( objEntityContainer.Count>0)
			    {
			        Ixlelin.Entity.PARTBLMEntity _PARTBLM  = (Ixlelin.Entity.PARTBLMEntity)objEntityContainer[0];
				    if ( _PARTBLM.Verified )
				    {
					    _Entity.ITEM_NO		        = _PARTBLM.ITEM_NO;
					    _Entity.ITEM_NAME01	        = _PARTBLM.ITEM_NAME01;
					    _Entity.ITEM_NAME02	        = _PARTBLM.ITEM_NAME02;
					    _Entity.UOM_CODE	        = _PARTBLM.UOM_CODE;
				    }
				    else
				    {
				    }

			    }
			    else
			    {
			    }
		    }
		    
		
            // Marks the entity as matching a stored row once the insert has gone through.
            _Entity.DATA_STATUS_CODE = "Verified";  
            return _Entity;
        }
      //////////////////////////////////////////////////////////////////////////
        public UID08021BE Update(UID08021BE _Entity)
        {
            // Without the UPDATE right the method returns with NotUpdateRight before any read.
            if (!_DocsPermission.AccessRight("UID08021B", ZZLOGON_ID, "UPDATE")) {
                _Entity.Exceptions.Add(new LogisticException("UID08021B","NotUpdateRight",""));
                return _Entity;
            }

            // Runs the same header check as AddNew: a missing header throws DataNotFd and
            // ODTP_STATUS "C" throws Posted.
            _Entity.ATVT_CODE	= "UPDATE";
            if (_Entity.ATVT_CODE != "ADDNEW")
            {			
                CriteriaRetrieve _RetrieveEntity            = new CriteriaRetrieve(typeof(Ixlelin.Entity.ADJHDTMEntity));
			    objCondition					            = _RetrieveEntity.NewCondition();
			    objCondition.Equals("ADJ_NO",                 _Entity.ADJ_NO);

                Ixlelin.Entity.ADJHDTMEntity _ADJHDTMEntity = (Ixlelin.Entity.ADJHDTMEntity) Trans.RetrieveEntity(_RetrieveEntity);
                if (_ADJHDTMEntity != null)
                {
                    if (_ADJHDTMEntity.ODTP_STATUS == "C")
                    {
                        throw new LogisticException("ADJ_NO","Posted",_Entity.ADJ_NO);
                    }
                } else {
                    throw new LogisticException("ADJ_NO","DataNotFd",_Entity.ADJ_NO);
                }
            }

		
		    // Both keys must be non-empty to find the row. These checks only add exceptions, so
		    // they are reported together with Verify's results.
		    if (_Entity.ADJ_NO == "")
		    {
			    _Entity.Exceptions.Add(new LogisticException("ADJ_NO","DataMiss",""));
		    }

		    if (_Entity.ADJ_DT == "")
		    {
			    _Entity.Exceptions.Add(new LogisticException("ADJ_DT","DataMiss",""));
		    }

            // Validation runs after the key checks, and any exception from either stage stops the
            // update.
            _Entity = Verify(_Entity);
            if (_Entity.Exceptions.Count > 0) { return _Entity; }

		

		    // The row is located by the full key, ADJ_NO plus ADJ_DT, with UpdateCondition adding
		    // the update permission filter. A null or unverified result gives DataNotFd for
		    // ADJ_DT.
		    objRetrieveEntity = new CriteriaRetrieve(typeof(Ixlelin.Entity.ADJDTLMEntity));

		    objCondition = objRetrieveEntity.NewCondition();
		    objCondition.Equals("ADJ_NO",        _Entity.ADJ_NO);
		    objCondition.Equals("ADJ_DT",        _Entity.ADJ_DT);

            _DataPermission.UpdateCondition(objCondition);

            Ixlelin.Entity.ADJDTLMEntity _ADJDTLM = (Ixlelin.Entity.ADJDTLMEntity)Trans.RetrieveEntity(objRetrieveEntity);
		    if (_ADJDTLM != null)
		    {
			    if (_ADJDTLM.Verified)
			    {
				    // Stamps the change audit fields and then copies every editable field.
				    // SERIAL_NO is taken from the entity, unlike AddNew, and the security codes
				    // set at insert are left as they are.
				    _ADJDTLM.ZCHG_DATE                      = System.DateTime.Now;
				    _ADJDTLM.ZCHG_USER                      = ZZLOGON_ID;
				    _ADJDTLM.ADJ_NO                         = _Entity.ADJ_NO;
                    _ADJDTLM.ADJ_DT                         = _Entity.ADJ_DT;
                    _ADJDTLM.SERIAL_NO                      = _Entity.SERIAL_NO;
                    _ADJDTLM.ITEM_NO                        = _Entity.ITEM_NO;
                    _ADJDTLM.UOM_CODE                       = _Entity.UOM_CODE;

                    _ADJDTLM.TRANS_UDFX1                    = _Entity.TRANS_UDFX1;
                    _ADJDTLM.TRANS_UDFX3                    = _Entity.TRANS_UDFX3;
                    _ADJDTLM.TRANS_UDFX4                    = _Entity.TRANS_UDFX4;
                    _ADJDTLM.TRANS_QTY                      = _Entity.TRANS_QTY;
                    _ADJDTLM.UNIT_PRICE                     = _Entity.UNIT_PRICE;
                    _ADJDTLM.REFX_NO                        = _Entity.REFX_NO;
                    _ADJDTLM.REASN_CODE                     = _Entity.REASN_CODE;
                    _ADJDTLM.TRANS_RMK                      = _Entity.TRANS_RMK;
						
				    // Saves before the lookups, so a failed header or item lookup afterwards
				    // cannot undo the change.
				    Trans.SaveChanges(_ADJDTLM);
					
				    ZZTrace.Debug(ZFILE_NAME,"_Entity.ADJ_NO=" + _Entity.ADJ_NO);
				    if (!Util.IsNullOrEmpty(_Entity.ADJ_NO))
				    {
					    objRetrieveEntity                   = new CriteriaRetrieve(typeof(Ixlelin.Entity.ADJHDTMEntity));
					    objRetrieveEntity.Top               = 1;
					    objCondition                        = objRetrieveEntity.NewCondition();
					    objCondition.Equals("ADJ_NO",       _Entity.ADJ_NO);

					    _DataPermission.TABLE_NAME          = "ADJHDTM";
					    _DataPermission.AccessCondition(objCondition);		
					
                        objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);
					    ZZTrace.Debug(ZFILE_NAME,"ADJHDTM" + objEntityContainer.Count);
					    if ( objEntityContainer.Count>0)
					    {
                            Ixlelin.Entity.ADJHDTMEntity _ADJHDTM = (Ixlelin.Entity.ADJHDTMEntity)objEntityContainer[0];
						    if ( _ADJHDTM.Verified )
						    {
							    _Entity.ADJ_NO		            = _ADJHDTM.ADJ_NO;
							    _Entity.TRANS_CODE	            = _ADJHDTM.TRANS_CODE;
							    _Entity.TRANS_DATE	            = _ADJHDTM.TRANS_DATE;
							    _Entity.WH_CODE		            = _ADJHDTM.WH_CODE;
					        }
						    else
						    {
						    }

					    }
					    else
					    {
					    }
				    }
				
				
				    ZZTrace.Debug(ZFILE_NAME,"_Entity.ITEM_NO=" + _Entity.ITEM_NO);
				    if (!Util.IsNullOrEmpty(_Entity.ITEM_NO))
				    {
					    objRetrieveEntity			      = new CriteriaRetrieve(typeof(Ixlelin.Entity.PARTBLMEntity));
					    objRetrieveEntity.Top		      = 1;
					    objCondition				        = objRetrieveEntity.NewCondition();
					    objCondition.Equals("ITEM_NO",			_Entity.ITEM_NO);

					    _DataPermission.TABLE_NAME		    = "PARTBLM";
					    _DataPermission.AccessCondition(objCondition);		
					
					    objEntityContainer		            = Trans.RetrieveEntitys(objRetrieveEntity);
					    ZZTrace.Debug(ZFILE_NAME,"PARTBLM" + objEntityContainer.Count);
					    if ( objEntityContainer.Count>0)
					    {
                            Ixlelin.Entity.PARTBLMEntity _PARTBLM = (Ixlelin.Entity.PARTBLMEntity)objEntityContainer[0];
						    if ( _PARTBLM.Verified )
						    {
							    _Entity.ITEM_NO		            = _PARTBLM.ITEM_NO;
							    _Entity.ITEM_NAME01	            = _PARTBLM.ITEM_NAME01;
							    _Entity.ITEM_NAME02	            = _PARTBLM.ITEM_NAME02;
							    _Entity.UOM_CODE	            = _PARTBLM.UOM_CODE;
                        }
						    else
						    {
						    }

					    }
					    else
					    {
					    }
				    }
				
                    // Audit and security values are echoed from the saved row, so UZCHG_DATE and
                    // UZCHG_USER reflect this update.
                    _Entity.UZADD_DATE                          = _Convert.ToDateTimeString(_ADJDTLM.ZADD_DATE);
                    _Entity.UZADD_USER                          = _ADJDTLM.ZADD_USER;
                    _Entity.UZCHG_DATE                          = _Convert.ToDateTimeString(_ADJDTLM.ZCHG_DATE);
                    _Entity.UZCHG_USER                          = _ADJDTLM.ZCHG_USER;
                    _Entity.USECURITY_CODE1                     = _ADJDTLM.ZSECURITY_CODE1;
                    _Entity.USECURITY_CODE2                     = _ADJDTLM.ZSECURITY_CODE2;
                    _Entity.USECURITY_CODE3                     = _ADJDTLM.ZSECURITY_CODE3;
                    _Entity.USECURITY_CODE4                     = _ADJDTLM.ZSECURITY_CODE4;
                    _Entity.USECURITY_CODE5                     = _ADJDTLM.ZSECURITY_CODE5;
                    _Entity.USECURITY_CODE6                     = _ADJDTLM.ZSECURITY_CODE6;
					
                    _Entity.DATA_STATUS_CODE = "Verified";  
                }
			    else
			    {
				    _Entity.Exceptions.Add(new LogisticException("ADJ_DT","DataNotFd",""));
			    }

		    }
		    else
		    {
			    _Entity.Exceptions.Add(new LogisticException("ADJ_DT","DataNotFd",""));
		    }

	        return _Entity;
        }
      //////////////////////////////////////////////////////////////////////////
        public UID08021BE Delete(UID08021BE _Entity)
        {
            // Without the DELETE right the method returns with NotDeleteRight.
            if (!_DocsPermission.AccessRight("UID08021B", ZZLOGON_ID, "DELETE")) {
                _Entity.Exceptions.Add(new LogisticException("UID08021B","NotDeleteRight",""));
                return _Entity;
            }

            _Entity.ATVT_CODE	= "DELETE";

		    // Unlike Update, each missing key returns at once, so at most one DataMiss is
		    // reported. Delete does not call Verify.
		    if (_Entity.ADJ_NO == "")
		    {
			    _Entity.Exceptions.Add(new LogisticException("ADJ_NO","DataMiss",""));
			    return _Entity;
		    }

		    if (_Entity.ADJ_DT == "")
		    {
			    _Entity.Exceptions.Add(new LogisticException("ADJ_DT","DataMiss",""));
			    return _Entity;
		    }

            // ATVT_CODE was just set to "DELETE", so the header check runs here as well, and a
            // header in status "C" blocks the delete by throwing Posted.
            if (_Entity.ATVT_CODE != "ADDNEW")
            {			
                CriteriaRetrieve _RetrieveEntity            = new CriteriaRetrieve(typeof(Ixlelin.Entity.ADJHDTMEntity));
			    objCondition					            = _RetrieveEntity.NewCondition();
			    objCondition.Equals("ADJ_NO",                 _Entity.ADJ_NO);

                Ixlelin.Entity.ADJHDTMEntity _ADJHDTMEntity = (Ixlelin.Entity.ADJHDTMEntity) Trans.RetrieveEntity(_RetrieveEntity);
                if (_ADJHDTMEntity != null)
                {
                    if (_ADJHDTMEntity.ODTP_STATUS == "C")
                    {
                        throw new LogisticException("ADJ_NO","Posted",_Entity.ADJ_NO);
                    }
                } else {
                    throw new LogisticException("ADJ_NO","DataNotFd",_Entity.ADJ_NO);
                }
            }

		
		    // The row is found by ADJ_NO and ADJ_DT, and DeleteCondition applies the delete
		    // permission filter. A row hidden by that filter looks the same as a missing one.
		    objRetrieveEntity = new CriteriaRetrieve(typeof(Ixlelin.Entity.ADJDTLMEntity));

		    objCondition = objRetrieveEntity.NewCondition();
		    objCondition.Equals("ADJ_NO",            _Entity.ADJ_NO);
		    objCondition.Equals("ADJ_DT",            _Entity.ADJ_DT);

            _DataPermission.DeleteCondition(objCondition);

            EntityObject _ADJDTLM = Trans.RetrieveEntity(objRetrieveEntity);
		    if (_ADJDTLM != null)
            {
                // A successful delete adds no exception and leaves DATA_STATUS_CODE unchanged. An
                // empty Exceptions list is the only sign of success.
                if (_ADJDTLM.Verified)       { Trans.DeleteEntity(_ADJDTLM); } 
                else { 
                    _Entity.Exceptions.Add(new LogisticException("ADJ_DT","DataNotFd",""));
                    return _Entity;
                }
            } else {
                _Entity.Exceptions.Add(new LogisticException("ADJ_DT","DataNotFd",""));
            }

	        return _Entity;
        }
      //////////////////////////////////////////////////////////////////////////
        public UID08021BE UserDefine(XEventArgs objEventArgs,UID08021BE _Entity)
        {

            // Returns the entity untouched and ignores the event args.
            return _Entity;	
        }
      //////////////////////////////////////////////////////////////////////////
        private static bool IsADJDTLMColumn(string _COLUMN_NAME)
        {
            // Trims the name, strips one leading "ADJDTLM." and looks for a public instance
            // property, ignoring case. "ADJDTLM.ITEM_NO" becomes "ITEM_NO" and is accepted. In "
            // adjdtlm.item_no " the prefix match is case-sensitive, so nothing is stripped and no
            // property of that name exists. A null name throws at Trim, which is why the caller
            // skips empty entries first.
            return typeof(Ixlelin.Entity.ADJDTLMEntity).GetProperty(System.Text.RegularExpressions.Regex.Replace(_COLUMN_NAME.Trim(), "^ADJDTLM\\.", ""),
                BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase) != null;
        }
    
    }
    /*******End of Implementation******/

}
