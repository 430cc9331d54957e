using System;
using System.Collections.Generic;
using System.Data;

namespace DebitConnectCore
{
    /// <summary>
    /// The ERP's return (RMA) states of the session's tenant (dbo.tRMStatusSprache), which the
    /// proposal lists group their invoices by.
    /// </summary>
    public partial class retoure
    {
        private readonly db dbconn = new db();
        private List<RMA_STATIS> _statusCodes;
        private string _geladenFuer;

        /// <summary>
        /// The return states, read once per tenant database.
        /// </summary>
        public List<RMA_STATIS> RMA_STATUS_CODES
        {
            get
            {
                if (_statusCodes == null || _geladenFuer != userClass.mandDB)
                {
                    _statusCodes = new List<RMA_STATIS>();
                    _geladenFuer = userClass.mandDB;
                    var rows = dbconn.getSQLResults("use " + userClass.mandDB + "; select kRMStatus, cName from dbo.tRMStatusSprache order by kRMStatus", false);
                    foreach (DataRow row in rows.Rows)
                    {
                        _statusCodes.Add(new RMA_STATIS { statusCode = Convert.ToInt32(row[0]), StatusName = row[1].ToString() });
                    }
                }
                return _statusCodes;
            }
        }
    }

    /// <summary>
    /// One return state and the index of the list group that shows its invoices.
    /// </summary>
    public class RMA_STATIS
    {
        public int statusCode;
        public string StatusName;
        public int lvGrpIndex;
    }
}
