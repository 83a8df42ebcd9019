/*
 * Reads and writes model contest entries and their photos in SQL Server. It handles vote counting,
 * lookup by id or mobile, inserting entries and photos through stored procedures, audit state
 * updates and paged lists, and it builds photo URLs from photo file names. Id-based ad hoc queries
 * go through SqlConn, with the id first parsed to an int. Procedure calls go through SqlConns,
 * whose ExecProcedures result is read as a DataSet at index 0 and output parameter values in an
 * ArrayList at index 1. Parameter helpers fill each SqlCommand before its call, and the connection
 * is closed before results are read.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using Selnotec.PMethod.Sql;

namespace Selnotec.www.Rules.Activities.Model
{
    /// <summary>
    /// 模特相关操作类,提供模特操作方法,包括:读取模特信息,保存模特信息,审核,投票等
    /// </summary>
    public class ModelActivity
    {
        #region 投票
        /// <summary>
        /// 为模特投票,票数加1
        /// </summary>
        /// <param name="modelId">模特编号</param>
        /// <returns>更新的记录数</returns>
        public static int AddVode(string modelId)
        {
            // i stays 0, the returned count, when modelId is empty or not an integer, so callers
            // get 0 both for bad input and when nothing was updated.
            int i = 0;
            int id;
            // Only the parsed int is placed in the SQL text: "12" gives where WMI_Id=12, and " 12"
            // also parses because int.TryParse accepts surrounding whitespace.
            if (modelId != "" && int.TryParse(modelId, out id))
            {
                SqlConn sqlConn = new SqlConn();
                // The increment happens inside the UPDATE itself, so the current vote count never
                // has to be read first.
                string sql = "update dbo.w_ModelInfo set WMI_Vote=(WMI_Vote+1) where WMI_Id=" + id;
                i = sqlConn.sqlUpdate(sql);
            }
            return i;
        }
        #endregion

        #region 获取模特的图片信息
        /// <summary>
        /// 获取模特的图片信息
        /// </summary>
        /// <param name="modelid">模特编号</param>
        /// <returns>包含模特图片信息的DataTable</returns>
        public static DataTable GetModelPhotoInfoByModelId(string modelid)
        {
            // Callers get this empty table back when the id doesn't parse as an int and no query
            // runs.
            DataTable dt = new DataTable();
            SqlConn sqlConn = new SqlConn();
            string sqlWhere = string.Empty;
            modelid = Selnotec.PMethod.StringOper.SqlSafeString(modelid, false);
            int id;
            if (int.TryParse(modelid, out id))
            {
                // The inner join yields one row per photo, with the model columns repeated on each
                // row, and no rows for a model that has no photo records.
                sqlWhere = "select m.WMI_Id,WMI_Name,WMI_Age,WMI_CompeteEnounce,WMI_Vote,P.WMPI_Photo from w_modelinfo(nolock) as m inner join w_modelphotoinfo as p on m.wmi_id = p.wmi_id where m.wmi_id=" + id;
                dt = sqlConn.sqlExecute(sqlWhere);
            }
            return dt;
        }
        #endregion

        #region 查询报名手机号码
        /// <summary>
        /// 查询报名的手机号码
        /// </summary>
        /// <param name="signUpMobile">报名手机</param>
        /// <returns>返回查询结果</returns>
        public static DataTable GetModelInfoByMobile(string signUpMobile)
        {
            // Each match yields a WMI_Id row, so an empty table means no entry uses this mobile.
            signUpMobile = Selnotec.PMethod.StringOper.SqlSafeString(signUpMobile, true).Trim();
            DataTable dt = new DataTable();
            SqlConn sqlConn = new SqlConn();
            string sqlWhere = "select WMI_Id from w_ModelInfo(nolock) where WMI_Mobile='" + signUpMobile + "'";
            dt = sqlConn.sqlExecute(sqlWhere);
            return dt;
        }
        #endregion

        #region 存储模特信息
        /// <summary>
        /// 保存模特基本信息
        /// </summary>
        /// <param name="modelInfo">包含模特信息的实体类</param>
        /// <returns>保存的模特编号</returns>
        public static int InsertModelInfo(ModelInfo.ModelDetail modelInfo)
        {
            int result = 0;
            // ModelInfoParameter adds every input plus the InputOutput @num before execution.
            SqlCommand cmd = new SqlCommand("w_InsertModelEnterInfo");
            cmd.CommandType = CommandType.StoredProcedure;
            cmd = ModelInfoParameter(cmd, modelInfo);
            SqlConns sqlconn = new SqlConns();
            sqlconn.isReadOnly = 0;
            object[] objs = null;
            objs = sqlconn.ExecProcedures(cmd);
            // objs is read only after SqlClose, so everything used below must already be in the
            // returned array.
            sqlconn.SqlClose();
            // The first element of the ArrayList at objs[1] is taken as the @num value, the only
            // InputOutput parameter on this command, and becomes the returned id; a null there
            // leaves the result at 0.
            System.Collections.ArrayList muArray = (System.Collections.ArrayList)objs[1];
            if (muArray[0] != null)
                result = Convert.ToInt32(muArray[0]);
            return result;
        }
        #endregion

        #region 保存模特图片信息
        /// <summary>
        /// 保存模特图片信息
        /// </summary>
        /// <param name="modelPhotoInfo">包含模特图片信息的实体类</param>
        /// <returns>保存的模特图片编号</returns>
        public static int InsertPhotoInfo(ModelInfo.ModelPhotoInfo modelPhotoInfo)
        {
            int result = 0;
            // This follows the same flow as InsertModelInfo, using w_InsertModelPhoto and
            // PhotoInfoParameter, and returns the @num output, or 0 when that comes back null.
            SqlCommand cmd = new SqlCommand("w_InsertModelPhoto");
            cmd.CommandType = CommandType.StoredProcedure;
            cmd = PhotoInfoParameter(cmd, modelPhotoInfo);
            SqlConns sqlconn = new SqlConns();
            sqlconn.isReadOnly = 0;
            object[] objs = null;
            objs = sqlconn.ExecProcedures(cmd);
            sqlconn.SqlClose();
            System.Collections.ArrayList muArray = (System.Collections.ArrayList)objs[1];
            if (muArray[0] != null)
                result = Convert.ToInt32(muArray[0]);
            return result;
        }
        #endregion

        #region 读取模特信息的sql参数
        /// <summary>
        /// 模特信息保存操作的参数映射
        /// </summary>
        /// <param name="cmd">sql操作对象</param>
        /// <param name="modelInfo">包含模特信息的实体类</param>
        /// <returns>设置参数后的sql操作对象</returns>
        private static SqlCommand ModelInfoParameter(SqlCommand cmd, ModelInfo.ModelDetail modelInfo)
        {
            //参赛选手姓名
            cmd.Parameters.Add("@Name", SqlDbType.NVarChar, 100);
            cmd.Parameters["@Name"].Value = modelInfo.ModelName;
            //性别
            cmd.Parameters.Add("@Sex", SqlDbType.Int);
            // Convert.ToInt32 gives 0 for a null value and throws on text that isn't an integer,
            // so a bad sex, age or body measurement stops the save before the procedure runs.
            cmd.Parameters["@Sex"].Value = Convert.ToInt32(modelInfo.ModelSex);
            //年龄
            cmd.Parameters.Add("@Age", SqlDbType.Int);
            cmd.Parameters["@Age"].Value = Convert.ToInt32(modelInfo.ModelAge);
            //手机号码
            cmd.Parameters.Add("@Mobile", SqlDbType.NVarChar, 11);
            // With Size 11 on this NVarChar input, at most 11 characters of the mobile are sent.
            cmd.Parameters["@Mobile"].Value = modelInfo.ModelMobile;
            //电子邮箱
            cmd.Parameters.Add("@Email", SqlDbType.NVarChar, 200);
            cmd.Parameters["@Email"].Value = modelInfo.ModelEmail;
            //胸围
            cmd.Parameters.Add("@Bust", SqlDbType.Int);
            cmd.Parameters["@Bust"].Value = Convert.ToInt32(modelInfo.ModelBust);
            //腰围
            cmd.Parameters.Add("@Waist", SqlDbType.Int);
            cmd.Parameters["@Waist"].Value = Convert.ToInt32(modelInfo.ModelWaist);
            //臀围
            cmd.Parameters.Add("@Hips", SqlDbType.Int);
            cmd.Parameters["@Hips"].Value = Convert.ToInt32(modelInfo.ModelHips);
            //身高
            cmd.Parameters.Add("@Height", SqlDbType.Int);
            cmd.Parameters["@Height"].Value = Convert.ToInt32(modelInfo.ModelHeight);
            //体重
            cmd.Parameters.Add("@Weigh", SqlDbType.Int);
            cmd.Parameters["@Weigh"].Value = Convert.ToInt32(modelInfo.ModelWeigh);
            //籍贯
            cmd.Parameters.Add("@Backdrop", SqlDbType.NVarChar, 100);
            cmd.Parameters["@Backdrop"].Value = modelInfo.ModelBackdrop;
            //过往经历
            cmd.Parameters.Add("@Experience", SqlDbType.NVarChar, 1000);
            cmd.Parameters["@Experience"].Value = modelInfo.ModelExperience;
            //参赛宣言
            cmd.Parameters.Add("@Enounce", SqlDbType.NVarChar, 1000);
            cmd.Parameters["@Enounce"].Value = modelInfo.ModelEnounce;
            // 添加模特Id 参数
            cmd.Parameters.Add("@num", SqlDbType.Int);
            // @num works in both directions: ModelId goes in, and InsertModelInfo reads the value
            // returned for it as the saved model id.
            cmd.Parameters["@num"].Direction = ParameterDirection.InputOutput;/*参数设置为输入输出型*/
            cmd.Parameters["@num"].Value = modelInfo.ModelId;
            return cmd;
        }
        /// <summary>
        /// 图片信息保存操作的参数映射
        /// </summary>
        /// <param name="cmd">sql操作对象</param>
        /// <param name="modelPhotoInfo">包含模特图片信息的实体类</param>
        /// <returns>设置参数后的sql操作对象</returns>
        private static SqlCommand PhotoInfoParameter(SqlCommand cmd, ModelInfo.ModelPhotoInfo modelPhotoInfo)
        {
            //模特编号
            cmd.Parameters.Add("@ModelId", SqlDbType.Int);
            cmd.Parameters["@ModelId"].Value = modelPhotoInfo.PhotoModelId;
            //图片类型
            cmd.Parameters.Add("@PhotoType", SqlDbType.Int);
            // An empty PhotoType is sent as 0. Any other value must parse as an int, so a null or
            // non-numeric PhotoType makes int.Parse throw and the photo is not saved.
            if (modelPhotoInfo.PhotoType != "")
            {
                cmd.Parameters["@PhotoType"].Value = int.Parse(modelPhotoInfo.PhotoType);
            }
            else
            {
                cmd.Parameters["@PhotoType"].Value = 0;
            }

            //图片名称.jpg
            cmd.Parameters.Add("@Photo", SqlDbType.NVarChar, 500);
            cmd.Parameters["@Photo"].Value = modelPhotoInfo.PhotoName;
            //图片高度
            cmd.Parameters.Add("@PhotoHigh", SqlDbType.Int);
            cmd.Parameters["@PhotoHigh"].Value = modelPhotoInfo.Photohigh;
            //图片宽度
            cmd.Parameters.Add("@PhotoWidth", SqlDbType.Int);
            cmd.Parameters["@PhotoWidth"].Value = modelPhotoInfo.Photowidth;
            // 添加模特Id 参数
            cmd.Parameters.Add("@num", SqlDbType.Int);
            // As in ModelInfoParameter, @num carries PhotoId in and the procedure's value back
            // out, and InsertPhotoInfo returns that value.
            cmd.Parameters["@num"].Direction = ParameterDirection.InputOutput;/*参数设置为输入输出型*/
            cmd.Parameters["@num"].Value = modelPhotoInfo.PhotoId;
            return cmd;
        }
        #endregion

        #region 模特列表
        /// <summary>
        /// A null parameter object returns null without touching the database. Otherwise SelectList
        /// fills the table and writes the total count back onto asp.RecordCount.
        /// </summary>
        public static DataTable SelectModelListByPage(Selnotec.www.DatasInfo.Proc.Parameter.w_UserUpFile_List asp)
        {
            DataTable dt = null;
            if (asp != null)
            {
                dt = SelectList(asp);
            }
            return dt;
        }
        /// <summary>
        /// 列表
        /// </summary>
        /// <param name="asp">列表参数类</param>
        /// <returns></returns>
        private static DataTable SelectList(Selnotec.www.DatasInfo.Proc.Parameter.w_UserUpFile_List asp)
        {
            DataTable dt = null;
            SqlCommand cmd = new SqlCommand("[w_ModelManageList]");
            cmd.CommandType = CommandType.StoredProcedure;
            cmd = ParamList(asp, cmd);
            SqlConns sqlconn = new SqlConns();
            sqlconn.isReadOnly = 1;
            object[] objs = null;
            try
            {
                // If this call throws, objs stays null and the first access to it below throws
                // into the second empty catch, so the method returns null and asp.RecordCount
                // keeps its old value.
                objs = sqlconn.ExecProcedures(cmd);
            }
            catch
            {
            }
            sqlconn.SqlClose();
            try
            {
                // The first table holds the requested page of rows. The first element of the
                // ArrayList at objs[1] is taken as the @RecordCount output and copied onto asp, so
                // the caller gets the total along with the page.
                DataSet ds = (DataSet)objs[0];
                dt = ds.Tables[0];
                System.Collections.ArrayList al = (System.Collections.ArrayList)objs[1];
                if (al[0] != null)
                    asp.RecordCount = Convert.ToInt32(al[0]);
            }
            catch
            {
            }
            return dt;
        }
        /// <summary>
        /// 列表参数
        /// </summary>
        /// <param name="parameter">列表参数类</param>
        /// <param name="cmd">装参的对象</param>
        /// <returns></returns>
        private static SqlCommand ParamList(Selnotec.www.DatasInfo.Proc.Parameter.w_UserUpFile_List parameter, SqlCommand cmd)
        {
            // IndexPage and PageSize choose the page, and @RecordCount is InputOutput so a total
            // can come back. @sqlWhere hands filter text of up to 3000 characters to the
            // procedure.
            cmd.Parameters.Add("@IndexPage", System.Data.SqlDbType.Int);
            cmd.Parameters["@IndexPage"].Value = parameter.IndexPage;
            cmd.Parameters.Add("@PageSize", System.Data.SqlDbType.Int);
            cmd.Parameters["@PageSize"].Value = parameter.PageSize;
            cmd.Parameters.Add("@RecordCount", System.Data.SqlDbType.Int);
            cmd.Parameters["@RecordCount"].Direction = System.Data.ParameterDirection.InputOutput;
            cmd.Parameters["@RecordCount"].Value = parameter.RecordCount;
            cmd.Parameters.Add("@sqlWhere", System.Data.SqlDbType.NVarChar, 3000);
            cmd.Parameters["@sqlWhere"].Value = parameter.SqlWhere;
            return cmd;
        }
        #endregion

        #region 查询图片路径
        /// <summary>
        /// 通过模特人员的编号查询一个模特的所有图片的存放路径
        /// </summary>
        /// <param name="model">编号</param>
        /// <param name="photoType">图片的类型</param>
        /// <returns>图片路径</returns>
        public static string[] GetImgPathByModelId(string model, string photoType)
        {
            // Both arrays have exactly three slots. Slot i corresponds to photo row i, and slots
            // with no photo stay null.
            string[] photoArray = new string[3];
            string[] arr = new string[3];
            DataTable dt = GetPhotoNameByModelId(model);
            if (dt != null && dt.Rows.Count > 0)
            {
                // Row i fills slot i, and rows with an empty WMPI_Photo leave their slot null so
                // the second loop skips them; the result therefore keeps the row positions.
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    if (dt.Rows[i]["WMPI_Photo"].ToString() != "")
                    {
                        photoArray[i] = dt.Rows[i]["WMPI_Photo"].ToString();
                    }
                }
                if (photoArray.Length > 0)
                {
                    for (int i = 0; i < photoArray.Length; i++)
                    {
                        if (string.IsNullOrEmpty(photoArray[i]))
                            continue;
                        // photoStr keeps the full name, extension included, for the end of the
                        // URL, while photoArray[i] is cut at the first dot so that it can be
                        // split.
                        string photoStr = photoArray[i];
                        int index = photoArray[i].IndexOf('.');
                        if (index > -1)
                            photoArray[i] = photoArray[i].Remove(index);
                        // For example, ab_4_12_x.jpg becomes ab_4_12_x and splits into ab, 4, 12,
                        // x; with photoType 2 it gives ab/04/12/2/. One-character parts 1 and 2
                        // are left-padded with 0, and longer ones are kept as they are.
                        string[] getArr = photoArray[i].Split('_');
                        if (getArr.Length > 2)
                        {
                            if (getArr[1].Length == 1)
                                getArr[1] = "0" + getArr[1];
                            if (getArr[2].Length == 1)
                                getArr[2] = "0" + getArr[2];
                            arr[i] = getArr[0] + "/" + getArr[1] + "/" + getArr[2] + "/" + photoType + "/";
                        }
                        // When the name has fewer than three underscore parts, arr[i] is still
                        // null, which concatenates as empty, so the URL ends in /ModelPhoto/
                        // followed directly by the file name. The host part comes from the
                        // ImagePath app setting.
                        arr[i] = "http:/" + System.Configuration.ConfigurationManager.AppSettings["ImagePath"] + "/ModelPhoto/" + arr[i] + photoStr;
                    }
                }
            }
            // When no rows are found all three slots are null, and otherwise only the slots of
            // rows without a photo name are.
            return arr;
        }

        /// <summary>
        /// 通过图片名字得到它的路径
        /// </summary>
        /// <param name="photoName">模特图片名字</param>
        /// <param name="photoType">图片类型:1证件照,2形象照</param>
        /// <returns>返回完整的图片路径</returns>
        public static string GetImgPathByPhotoName(string photoName, string photoType)
        {
            string path = "";
            // If either argument is empty, the method returns an empty string. photoName must not
            // be null, because null passes this check and then fails at IndexOf.
            if (photoName != "" && photoType != "")
            {
                string photoStr = photoName;
                int index = photoName.IndexOf('.');
                if (index > -1)
                    photoName = photoName.Remove(index);
                string[] getArr = photoName.Split('_');
                if (getArr.Length > 2)
                {
                    if (getArr[1].Length == 1)
                        getArr[1] = "0" + getArr[1];
                    if (getArr[2].Length == 1)
                        getArr[2] = "0" + getArr[2];
                    // This uses the same split and zero-padding as GetImgPathByModelId:
                    // ab_4_12_x.jpg with type 1 gives ab/04/12/1/, followed later by the full file
                    // name.
                    path = getArr[0] + "/" + getArr[1] + "/" + getArr[2] + "/" + photoType + "/";
                }
                path = "http:/" + System.Configuration.ConfigurationManager.AppSettings["ImagePath"] + "/ModelPhoto/" + path + photoStr;
            }
            return path;
        }
        #endregion

        #region 通过模特图片名字得到它的路径
        /// <summary>
        /// 通过模特图片名字得到它的路径
        /// </summary>
        /// <param name="photoName">模特图片名字</param>
        /// <returns>路径</returns>
        public static string PhotoPathByName(string photoName)
        {
            // Unlike the two methods above, this returns a relative folder path without the photo
            // type or the file name: ab_4_12_x.jpg gives /ModelPhoto/ab/04/12/. Names with fewer
            // than three underscore parts give an empty string, and photoName must not be null.
            string path = string.Empty;
            int index = photoName.IndexOf('.');
            if (index > -1)
                photoName = photoName.Remove(index);
            string[] getArr = photoName.Split('_');
            if (getArr.Length > 2)
            {
                if (getArr[1].Length == 1)
                    getArr[1] = "0" + getArr[1];
                if (getArr[2].Length == 1)
                    getArr[2] = "0" + getArr[2];
                path = "/ModelPhoto/" + getArr[0] + "/" + getArr[1] + "/" + getArr[2] + "/";
            }
            return path;
        }
        #endregion

        #region 更新模特信息的审核状态
        /// <summary>
        /// 更新模特信息的审核状态
        /// </summary>
        /// <param name="auditType">状态值</param>
        /// <param name="modelId">模特编号</param>
        /// <returns>更新后的状态值</returns>
        public static string ModelAudit(string auditType, string modelId)
        {
            int a = 0;
            int id;
            // Both arguments must be non-empty and modelId must be an int. auditType is then read
            // with int.Parse, which throws on non-numeric text rather than returning an empty
            // string.
            if (modelId != "" && auditType != "" && int.TryParse(modelId, out id))
            {
                SqlConn sqlConn = new SqlConn();
                string sql = "update dbo.w_ModelInfo set WMI_State=" + int.Parse(auditType) + " where WMI_Id=" + id;
                a = sqlConn.sqlUpdate(sql);
            }
            // After an update that affects a row, the method returns a SetAudit call string built
            // from the raw arguments, so ids 5 and 1 give SetAudit('5','1'). Zero affected rows,
            // including a missing model, give an empty string.
            if (a > 0)
                return "SetAudit('" + modelId + "','" + auditType + "')";
            else
                return "";
        }
        #endregion

        #region 查询模特照片
        /// <summary>
        /// 通过模特编号查询他的所有图片
        /// </summary>
        /// <param name="model">模特编号</param>
        /// <returns>包含图片的DataTable</returns>
        public static DataTable GetPhotoNameByModelId(string model)
        {
            // If the id can't be parsed, the empty DataTable created below is returned and no
            // query runs.
            model = Selnotec.PMethod.StringOper.SqlSafeString(model, false);
            string sqlWhere = string.Empty;
            DataTable dt = new DataTable();
            SqlConn sqlConn = new SqlConn();
            int id;
            if (int.TryParse(model, out id))
            {
                sqlWhere = "select * from w_ModelPhotoInfo(nolock) where WMI_Id=" + id;
                dt = sqlConn.sqlExecute(sqlWhere);
            }
            return dt;
        }
        #endregion

        #region 查询模特信息列表(别人的模块调用)
        /// <summary>
        /// 查询前10个已审核的模特信息.
        /// </summary>
        /// <param name="strwhere">查询条件</param>
        /// <returns>包含模特信息列表的DataTable</returns>
        public static DataTable GetModelPhotoInfo(string strwhere)
        {
            DataTable dt = new DataTable();
            SqlConn sqlConn = new SqlConn();
            string sqlWhere = string.Empty;
            // With an empty strwhere the base query is used. top 10 counts joined rows, so a model
            // with several photos takes several of the ten.
            if (strwhere == "")
            {
                sqlWhere = "select top 10 * from w_modelinfo(nolock) as m inner join w_modelphotoinfo as p on m.wmi_id = p.wmi_id where m.WMI_State=1 order by m.WMI_Id";
            }
            else
            {
                // The fragment is placed after the state condition, with a space before it and
                // none before order by, so it has to start with a connector such as and and end
                // with a space.
                strwhere = Selnotec.PMethod.StringOper.SqlSafeString(strwhere, false);
                sqlWhere = "select top 10 * from w_modelinfo(nolock) as m inner join w_modelphotoinfo as p on m.wmi_id = p.wmi_id where m.WMI_State=1 " + strwhere + "order by m.WMI_Id";
            }
            dt = sqlConn.sqlExecute(sqlWhere);
            return dt;
        }
        #endregion

        #region 查询模特信息列表
        /// <summary>
        /// 分页查询模特信息列表.
        /// </summary>
        /// <param name="indexNumber">页码</param>
        /// <param name="pagesize">每页条数</param>
        /// <param name="pagecount">记录总数</param>
        /// <param name="sex">性别</param>
        /// <returns>包含模特信息列表的DataSet</returns>
        public static DataSet GetModelInfo(int indexNumber, int pagesize, ref int pagecount, int sex)
        {
            // Parameters are set by position, so indexes 0 to 4 depend on the order of the Add
            // calls.
            SqlCommand cmd = new SqlCommand("w_SelectModelList");
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.Add("@IndexPage", SqlDbType.Int);
            cmd.Parameters[0].Value = indexNumber;
            cmd.Parameters.Add("@PageSize", SqlDbType.Int);
            cmd.Parameters[1].Value = pagesize;
            cmd.Parameters.Add("@RecordCount", SqlDbType.Int);
            cmd.Parameters[2].Direction = ParameterDirection.InputOutput;
            // pagecount goes in as @RecordCount and is overwritten when an output value comes
            // back; otherwise it keeps the caller's value.
            cmd.Parameters[2].Value = pagecount;
            cmd.Parameters.Add("@Sex", SqlDbType.Int);
            cmd.Parameters[3].Value = sex;
            //图片类型:3所有的形象照
            cmd.Parameters.Add("@PhotoType", SqlDbType.Int);
            cmd.Parameters[4].Value = 3;

            SqlConns sqlconn = new SqlConns();
            sqlconn.isReadOnly = 0;
            object[] objs = null;
            objs = sqlconn.ExecProcedures(cmd);
            sqlconn.SqlClose();
            DataSet ds = (DataSet)objs[0];
            System.Collections.ArrayList muArray = (System.Collections.ArrayList)objs[1];
            if (muArray[0] != null)
                pagecount = Convert.ToInt32(muArray[0]);

            return ds;
        }
        #endregion
    }
}
