/*
 * Puts every workflow registered for event 3 in the current mandant database into tWorkflowQueue
 * for one order key. insertWorkFlowAuftragGeandert reads the matching tWorkflow rows and wraps
 * each in a jtlWorkflows object. It then builds one parameterised INSERT per workflow and passes
 * the whole list to dbconn.insertCommandListTransaction with the name "debitconnectDefault".
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace DebitConnectCore
{
    public class jtlWorkflows
    {
        public string cName;
        public int kWorkflow;
        public int nEvent = 3; //Wert für nEvent bei "Auftrag geändert"  
        /// <summary>
        /// Evaluated when each object is created; the INSERT below binds userClass.userID directly
        /// rather than this field.
        /// </summary>
        public int kBenutzer = Convert.ToInt32(userClass.userID);
        public int nStatus = 1;
    }

    public class workFlowQueue
    {
        private readonly db dbconn = new db();

        public void insertWorkFlowAuftragGeandert(int kBestellung)
        {
            //prüfen ob es einen Workflow für "Auftrag geändert" gibt.
            var dt = dbconn.getSQLResults($"use { userClass.mandDB};select kWorkflow,cName from dbo.tWorkflow where nEvent = 3", false);

            var workFlowListe = new List<jtlWorkflows>();

            if (dt.Rows.Count > 0)// wenn es gibt, die an zufügendich JTL Workflowque
            {
                // Column 0 is kWorkflow and column 1 is cName, following the order of the SELECT
                // above.
                foreach (DataRow row in dt.Rows)
                {
                    var workFlow = new jtlWorkflows()
                    {
                        cName = row[1].ToString(),
                        kWorkflow = Convert.ToInt32(row[0].ToString())
                    };

                    workFlowListe.Add(workFlow);
                }

                if (workFlowListe.Count > 0)
                {
                    var sqlListCmd = new List<SqlCommand>();
                    foreach (var workFlow in workFlowListe)
                    {
                        var sqlq = "";

                        sqlq += " INSERT INTO [" + userClass.mandDB + "].[dbo].[tWorkflowQueue] ([nEvent],[kWorkflow],[kObjektPk],[kBenutzer],[dStartDate],[nStatus])" +
                            "     VALUES ( ";

                        // The status is written as the literal 1, so the nStatus field is not read
                        // here.
                        sqlq += "@nEvent ,@kWorkflow,@kObjektPk,@kBenutzer,@dStartDate,1);";

                        var sqlCmd = new SqlCommand();

                        sqlCmd.CommandType = CommandType.Text;
                        sqlCmd.CommandText = sqlq;
                        sqlCmd.Parameters.AddWithValue("@nEvent", workFlow.nEvent);
                        sqlCmd.Parameters.AddWithValue("@kWorkflow", workFlow.kWorkflow);
                        sqlCmd.Parameters.AddWithValue("@kObjektPk", kBestellung);
                        // A null user ID is stored as a database NULL instead of failing parameter
                        // binding.
                        sqlCmd.Parameters.AddWithValue("@kBenutzer", (object)userClass.userID ?? DBNull.Value);
                        // Local time plus one minute: a call at 10:00 queues the workflow to start
                        // at 10:01.
                        sqlCmd.Parameters.AddWithValue("@dStartDate", DateTime.Now.AddMinutes(1));

                        sqlListCmd.Add(sqlCmd);
                    }

                    if (sqlListCmd.Count > 0)
                    {
                        // Reached only when at least one workflow row was found.
                        dbconn.insertCommandListTransaction(sqlListCmd, "debitconnectDefault");
                    }
                }
            }
        }
    }
}
