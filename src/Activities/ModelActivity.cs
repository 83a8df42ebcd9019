/*
 * Adds one to the vote count of the model whose id is given, returning what sqlUpdate returns, or
 * 0 when the id is empty or not an integer.
 */
using Selnotec.PMethod.Sql;

namespace Selnotec.www.Rules.Activities
{
    public class ModelActivity
    {
        public static int AddVode(string modelId)
            {
                int result = 0;
                if (modelId != "")
                {
                    int id;
                    if (int.TryParse(modelId, out id))
                    {
                        SqlConn wwwtab = new SqlConn();
                        string sqltext = "update dbo.w_ModelInfo set WMI_Vote=(WMI_Vote+1) where WMI_Id=" + id;
                        result=wwwtab.sqlUpdate(sqltext);
                    }
                }
                return result;
            }
    }
}
