/*
 * Manages a three-level publishing setup: publish types in w_PublishType, channels under a type in
 * w_PublishChannels, and named areas under a channel in w_PublishChannelArea. Reads build SELECT
 * text directly. Inserts pass data-class objects, while updates and deletes pass SET and WHERE
 * fragments to the matching data-layer class, whose returned row count becomes true when above
 * zero. Text values are placed between single quotes after SqlText doubles their quotes. An area's
 * EditingCode holds staged content that Upd_PubDB copies into NormalCode, and deletes remove areas
 * before their channels and channels before their type.
 */
using System;
using Selnotec.PMethod.Sql;
using System.Data;
using System.Data.SqlClient;
using DataClasses = Selnotec.www.DatasInfo.DataLayer.DataClasses;
using Selnotec.www.DatasInfo.DataLayer.DBOper;

namespace Selnotec.www.Rules.Publish
{
    /// <summary>
    /// Holds no state; every member is static.
    /// </summary>
    public class PublishBL
    {
#region W_PublishChannels
        /// <summary>
        /// 获得栏目列表数据
        /// </summary>
        /// <returns></returns>
        public static DataTable GetAllChannelDB()
        {
            // Returns every channel of every type, unfiltered and in no set order.
            string str_sql = "SELECT ChannelID,PublID,ChannelName,ChannelPath,ChannelTemplatePath,IsUsing,AddTime,LastUpdateTime";
            str_sql = str_sql + " FROM w_PublishChannels";
            DataTable dt= new SqlConn().sqlExecute(str_sql);
            return dt;
        }
        /// <summary>
        /// 添加栏目
        /// </summary>
        /// <param name="str_ChannelTypeID"></param>
        /// <param name="str_ChannelName"></param>
        /// <param name="str_ChannelPath"></param>
        /// <param name="str_TemplatePath"></param>
        /// <returns></returns>
        public static bool InsertChannelDB(string str_ChannelTypeID, string str_ChannelName, string str_ChannelPath, string str_TemplatePath)
        {
            // Convert.ToInt32 throws FormatException for a non-numeric type ID and turns null into
            // 0. New channels start with IsUsing set to 1 and AddTime set to the web server's
            // current time.
            bool InsertResult =w_PublishChannels.Insert(new DataClasses.w_PublishChannels {
                PublID = Convert.ToInt32(str_ChannelTypeID),
                ChannelName = str_ChannelName,
                ChannelPath=str_ChannelPath,
                ChannelTemplatePath=str_TemplatePath,
                IsUsing=1,
                AddTime=DateTime.Now,
                LastUpdateTime=DateTime.ParseExact("1755-01-01","yyyy-MM-dd",null)
            });

            return InsertResult;
        }

        /// <summary>
        /// 获得发布类型
        /// </summary>
        /// <returns></returns>
        public static DataTable GetPubTypeDB()
        {
            string str_sql = "SELECT PublID,PubName,PubEnName";
            str_sql += " FROM w_PublishType";
            DataTable dt = new SqlConn().sqlExecute(str_sql);
            return dt;
        }

        /// <summary>
        ///  根据栏目ID获得数据
        /// </summary>
        /// <param name="str_ChannelID"></param>
        /// <returns></returns>
        public static DataTable GetChannelDBOfChannelID(string str_ChannelID)
        {
            string str_sql = "SELECT ChannelID,PublID,ChannelName,ChannelPath,ChannelTemplatePath";
            str_sql += " FROM w_PublishChannels";
            // The ID is compared as quoted text, so a value like 5 is sent as '5'; SqlText keeps
            // an embedded quote inside the value instead of letting it end the literal.
            str_sql += " WHERE ChannelID='" + SqlText(str_ChannelID) + "'";
            DataTable dt = new SqlConn().sqlExecute(str_sql);
            return dt;
        }

        /// <summary>
        /// 根据类型ID获得栏目数据
        /// </summary>
        /// <param name="str_PubID"></param>
        /// <returns></returns>
        public static DataTable GetChannelDBOfPubID(string str_PubID)
        {
            string str_sql = "SELECT ChannelID,PublID,ChannelName,ChannelPath,ChannelTemplatePath,IsUsing,AddTime,LastUpdateTime";
            str_sql += " FROM w_PublishChannels";
            // Lists the channels of one type; DelPubDB uses this list to find the channels whose
            // areas it removes.
            str_sql += " WHERE PublID='" + SqlText(str_PubID) + "'";
            DataTable dt = new SqlConn().sqlExecute(str_sql);
            return dt;
        }

        /// <summary>
        /// 根据类型获得类型英文名称
        /// </summary>
        /// <param name="str_PubID"></param>
        /// <returns></returns>
        public static DataTable GetPubEnName(string str_PubID)
        {
            string str_sql = "SELECT PubEnName";
            str_sql += " FROM w_PublishType";
            str_sql += " WHERE PublID='" + SqlText(str_PubID) + "'";
            DataTable dt = new SqlConn().sqlExecute(str_sql);
            return dt;
        }

        /// <summary>
        /// 修改栏目
        /// </summary>
        /// <param name="str_ChannelID"></param>
        /// <param name="str_ChannelName"></param>
        /// <param name="str_PublID"></param>
        /// <param name="str_ChannelPath"></param>
        /// <param name="str_TempPath"></param>
        /// <returns></returns>
        public static bool Upd_ChannelDB(string str_ChannelID, string str_ChannelName, string str_PublID, string str_ChannelPath, string str_TempPath)
        {
            // Returns true only when at least one row with this ChannelID was updated, so an
            // unknown ID gives false.
            bool str_UpdResult = false;
            string strCulumns = "ChannelName='" + SqlText(str_ChannelName) + "',";
            strCulumns = strCulumns + "PublID='" + SqlText(str_PublID) + "',";
            strCulumns = strCulumns + "ChannelPath='" + SqlText(str_ChannelPath) + "',";
            strCulumns = strCulumns + "ChannelTemplatePath='" + SqlText(str_TempPath) + "',";
            // The timestamp is written with DateTime.ToString under the server's current culture
            // and then quoted, so the database must accept that format.
            strCulumns = strCulumns + "LastUpdateTime='" + System.DateTime.Now.ToString() + "' ";

            string strCondition = "ChannelID='" + SqlText(str_ChannelID) + "'";
            int intUp = w_PublishChannels.Update(strCulumns, strCondition);
            if (intUp > 0) {
                str_UpdResult = true;
            }

            return str_UpdResult;
        }
#endregion

#region W_PublishChannelArea
        /// <summary>
        /// 根据栏目ID获得区域数据
        /// </summary>
        /// <param name="str_ChannelID"></param>
        /// <returns></returns>
        public static DataTable GetAllAreaDB(string str_ChannelID)
        {
            // Rows come in no set order; Upd_PubDB reads AreaID, EditingCode and NormalCode from
            // this list.
            string str_sql = "SELECT AreaID,AreaName,EditTime,ReplaceContent,AddTime,LastUpTime,EditingCode,NormalCode";
            str_sql = str_sql + " FROM w_PublishChannelArea WHERE ChannelID='" + SqlText(str_ChannelID) + "'";
            DataTable dt = new SqlConn().sqlExecute(str_sql);
            return dt;
        }

        /// <summary>
        ///  添加区域命名
        /// </summary>
        /// <param name="str_ChannelID"></param>
        /// <param name="str_AreaName"></param>
        /// <param name="str_KeyWord"></param>
        /// <param name="str_AreaCode"></param>
        /// <returns></returns>
        public static bool InsertAreaDB(string str_ChannelID, string str_AreaName, string str_KeyWord, string str_AreaCode)
        {
            // ChannelID is parsed the same way as PublID in InsertChannelDB. EditingCode and
            // NormalCode both start with the code passed in, so publishing keeps it.
            bool instResult = w_PublishChannelArea.Insert(new DataClasses.w_PublishChannelArea { 
                ChannelID = Convert.ToInt32(str_ChannelID), 
                AreaName = str_AreaName, 
                ReplaceContent = str_KeyWord, 
                EditingCode = str_AreaCode, 
                NormalCode = str_AreaCode, 
                AddTime = System.DateTime.Now,
                EditTime = System.DateTime.ParseExact("1755-01-01", "yyyy-MM-dd", null), 
                LastUpTime = System.DateTime.ParseExact("1755-01-01", "yyyy-MM-dd", null) 
            });

            return instResult;
        }
        /// <summary>
        /// 根据区域ID 获得区域数据
        /// </summary>
        /// <param name="str_AreaID"></param>
        /// <returns></returns>
        public static DataTable GetAreaDBOfID(string str_AreaID)
        {
            string str_sql = "SELECT AreaName,ReplaceContent,NormalCode,EditingCode,AddTime,EditTime,LastUpTime";
            str_sql += " FROM w_PublishChannelArea";
            str_sql += " WHERE AreaID='" + SqlText(str_AreaID) + "'";
            DataTable dt = new SqlConn().sqlExecute(str_sql);
            return dt;
        }
        /// <summary>
        ///修改区域命名
        /// </summary>
        /// <param name="str_ChannelID"></param>
        /// <param name="str_AreaID"></param>
        /// <param name="str_AreaName"></param>
        /// <param name="str_KeyWord"></param>
        /// <param name="str_AreaCode"></param>
        /// <returns></returns>
        public static bool Upd_AreaDB(string str_ChannelID, string str_AreaID, string str_AreaName, string str_KeyWord, string str_AreaCode)
        {
            // Only EditingCode changes here, and NormalCode keeps the published code until
            // Upd_PubDB copies EditingCode over it. EditTime records when the staged edit was
            // made, and the area can also move to another channel through ChannelID.
            bool str_UpdResult = false;

            string strCulumns = "ChannelID='" + SqlText(str_ChannelID) + "',";
            strCulumns = strCulumns + "AreaName='" + SqlText(str_AreaName) + "',";
            strCulumns = strCulumns + "EditingCode='" + SqlText(str_AreaCode) + "',";
            strCulumns = strCulumns + "EditTime='" + System.DateTime.Now.ToString() + "',";
            strCulumns = strCulumns + "ReplaceContent='" + SqlText(str_KeyWord) + "' ";

            string strCondition = "AreaID='" + SqlText(str_AreaID) + "'";
            int intUp = w_PublishChannelArea.Update(strCulumns, strCondition);
            if (intUp > 0) {
                str_UpdResult = true;
            }

            return str_UpdResult;
        }
        /// <summary>
        /// 删除区域命名
        /// </summary>
        /// <param name="str_AreaID"></param>
        /// <returns></returns>
        public static bool Del_AreaDB(string str_AreaID)
        {
            // True when at least one area row with this AreaID was removed.
            bool str_DelResult = false;
            string str_Condition = "AreaID='" + SqlText(str_AreaID) + "'";
            int intDel= w_PublishChannelArea.Delete(str_Condition);
            if (intDel > 0) {
                str_DelResult =  true;
            } else {
                str_DelResult = false;
            }

            return str_DelResult;
        }
        /// <summary>
        /// 根据栏目删除区域
        /// </summary>
        /// <param name="str_ChannelID"></param>
        /// <returns></returns>
        public static bool Del_ChannelDB(string str_ChannelID)
        {
            bool str_DelResult=false;
            string str_Condition="ChannelID='" + SqlText(str_ChannelID) + "'";
            // Areas of the channel are deleted before the channel row itself. The result is true
            // if either delete removed anything, so a channel without areas still reports success,
            // and an unknown ID gives false.
            int intDel= w_PublishChannelArea.Delete(str_Condition);
            string str_Condition2 = "ChannelID='" + SqlText(str_ChannelID) + "'";
            int intDel2 = w_PublishChannels.Delete(str_Condition2);
            if (intDel2 > 0 || intDel > 0)
            {
                str_DelResult = true;
            }
            else {
                str_DelResult = false;
            }
            return str_DelResult;
        }

#endregion
        /// <summary>
        /// 修改最后发布时间
        /// </summary>
        /// <param name="str_ChannelID"></param>
        /// <returns></returns>
       static public bool Upd_PubTime(string str_ChannelID) {
           bool str_UpdResult = false;
           // Stamps every area of the channel with the server's current time in the culture's
           // default format; true when any area row was updated.
           string strCulumns = "LastUpTime='" + System.DateTime.Now + "' ";
           string strCondition = "ChannelID='" + SqlText(str_ChannelID) + "'";
           int intUpd= w_PublishChannelArea.Update(strCulumns, strCondition);
           if (intUpd > 0) {
               str_UpdResult = true;
           }
           return str_UpdResult;
        }
       /// <summary>
       /// 更新最新发布代码
       /// </summary>
       /// <param name="str_ChannelID"></param>
       /// <returns></returns>
       static public bool Upd_PubDB(string str_ChannelID) {
           // Copies EditingCode into NormalCode for each area of the channel where the two differ
           // after trimming. Returns false when the channel has no areas and true when every area
           // was already in sync. Otherwise it returns true if the update changed rows or at least
           // one area already matched.
           bool str_UpdResult = false;
           DataTable dt = null;
           dt = GetAllAreaDB(str_ChannelID);
           string str_strids = "";
           string[] str_arrIds = null;
           if (dt == null) {
               return false;
           } else {
               if (dt.Rows.Count > 0) {
                   string str_Editing = "";
                   string str_normal = "";
                   for (int i = 0; i < dt.Rows.Count; i++) {
                       str_Editing = dt.Rows[i]["EditingCode"].ToString().Trim();
                       str_normal = dt.Rows[i]["NormalCode"].ToString().Trim();
                       // Areas whose codes already match only set the result to true. The others
                       // have their AreaID collected, separated by ";" except after the last row.
                       if (str_Editing.Equals(str_normal)) {
                           str_UpdResult = true;
                       } else {
                           if (i != dt.Rows.Count - 1)
                           {
                               str_strids += dt.Rows[i]["AreaID"].ToString().Trim() + ";";
                           }
                           else {
                               str_strids += dt.Rows[i]["AreaID"].ToString().Trim();
                           }
                       }
                   }
               }
               // Because the separator is skipped only after the very last row, a trailing ";"
               // appears when that last row matched, and it is cut here. Example: areas 5 and 7
               // differ and 9 matches, giving "5;7;" and then "5;7".
               if (!str_strids.Equals("")) {
                   int ipos = str_strids.LastIndexOf(';');
                   if (ipos== str_strids.Length - 1) {
                       str_strids = str_strids.Substring(0, str_strids.Length - 1);
                   }

                   // The IDs become an unquoted IN list, for example "AreaID in (5,7)", so AreaID
                   // values are expected to be numeric.
                   str_arrIds = str_strids.Split(';');
                   string columns = "NormalCode=EditingCode ";
                   string str_cond = "AreaID in (";
                   for (int i = 0; i < str_arrIds.Length; i++) {
                       if (i != str_arrIds.Length - 1)
                       {
                           str_cond += str_arrIds[i] + ",";
                       }
                       else {
                           str_cond += str_arrIds[i] + ")";
                       }
                   }
                   // The SET fragment names a column rather than a literal, so each row copies its
                   // own EditingCode.
                   int r = w_PublishChannelArea.Update(columns, str_cond);
                   if (r > 0) { str_UpdResult = true; }
                   return str_UpdResult;
               }
               else {
                   return str_UpdResult;
               }
           }
        }
       /// <summary>
       /// 查找数据是否已经存在
       /// </summary>
       /// <param name="str_InputName"></param>
       /// <param name="str_RowID"></param>
       /// <param name="dt_CompDB"></param>
       /// <param name="str_CompDBName"></param>
       /// <param name="str_CompIDName"></param>
       /// <returns></returns>
       static public bool IsSameName(string str_InputName, string str_RowID, DataTable dt_CompDB, string str_CompDBName, string str_CompIDName) {
           // Tells whether str_InputName already appears in column str_CompDBName of the given
           // table, using case-sensitive ordinal equality; a null or empty table gives false. With
           // an empty str_RowID, every row counts. With a row ID, the row whose str_CompIDName
           // equals it is skipped, so a record being edited does not clash with its own name.
           // Example: editing row 4 named News against {4,News} gives false, but if {9,News} is
           // also present it gives true. A null str_RowID throws, and both IDs must be numeric for
           // Convert.ToInt32.
           bool str_result = false;
           string str_name = "";
           int str_Id = 0;
           if (dt_CompDB == null) {
               return false;
           } else {
               if (dt_CompDB.Rows.Count == 0)
               {
                   return false;
               }
               else {
                   if (str_RowID.Equals("")) {
                       for (int i = 0; i < dt_CompDB.Rows.Count; i++) {
                           str_name = dt_CompDB.Rows[i][str_CompDBName].ToString();
                           if (str_InputName.Equals(str_name)) {
                               str_result = true;
                               break;
                           }
                       }
                   } else {
                       for (int i = 0; i < dt_CompDB.Rows.Count; i++)
                       {
                           str_name = dt_CompDB.Rows[i][str_CompDBName].ToString();
                           if (str_InputName.Equals(str_name)) {
                               str_Id = Convert.ToInt32(dt_CompDB.Rows[i][str_CompIDName].ToString());
                               if (Convert.ToInt32(str_RowID) == str_Id) {
                                   continue;
                               } else {
                                   str_result = true;
                                   break;
                               }
                           }
                       }
                   }
                   return str_result;
               }
           }
       }
#region w_PublishType
       /// <summary>
       /// 添加发布类型
       /// </summary>
       /// <param name="str_TypeName"></param>
       /// <param name="str_TypeEnName"></param>
       /// <returns></returns>
       public static bool InsTypeDB(string str_TypeName, string str_TypeEnName)
       {
           bool str_result = w_PublishType.Insert(new DataClasses.w_PublishType { PubName = str_TypeName, PubEnName = str_TypeEnName });
           return str_result;
       }

        /// <summary>
       /// 修改发布类型
       /// </summary>
       /// <param name="str_TypeID"></param>
       /// <param name="str_TypeName"></param>
       /// <param name="str_TypeEnName"></param>
       /// <returns></returns>
       public static bool Upd_TypeDB(string str_TypeID,string str_TypeName, string str_TypeEnName)
       {
           // Renames a type; true only when a row with this PublID was updated.
           bool str_UpdResult = false;

           string strCulumns = "PubName='" + SqlText(str_TypeName) + "',";
           strCulumns = strCulumns + "PubEnName='" + SqlText(str_TypeEnName) + "' ";

           string strCondition = "PublID='" + SqlText(str_TypeID) + "'";
           int intUp = w_PublishType.Update(strCulumns, strCondition);
           if (intUp > 0)
           {
               str_UpdResult = true;
           }
           return str_UpdResult;
       }

       /// <summary>
       /// 根据类型ID查找数据
       /// </summary>
       /// <param name="str_TypeID"></param>
       /// <returns></returns>
       public static DataTable GetPubDBOfID(string str_TypeID)
       {
           string str_sql = "SELECT PubName,PubEnName";
           str_sql += " FROM w_PublishType";
           str_sql += " WHERE PublID='" + SqlText(str_TypeID) + "'";
           DataTable dt = new SqlConn().sqlExecute(str_sql);
           return dt;
       }

       /// <summary>
       /// 删除类型(连通栏目以及栏目对应的区域)
       /// </summary>
       /// <param name="str_TypeID"></param>
       /// <returns></returns>
       public static bool DelPubDB(string str_TypeID)
       {
           // Deletes a type together with its channels and their areas. With no channels, whether
           // the table is null or empty, only the type row is deleted. Otherwise areas go first,
           // then channels, then the type, and only the type delete's row count decides the
           // result, so the earlier counts are discarded.
           string columns = "";
           int intResult = 0;
           bool str_DelResult = false;
           DataTable dt = GetChannelDBOfPubID(str_TypeID);
           if (dt == null) {
               columns = "PublID='" + SqlText(str_TypeID) + "'";
               intResult = w_PublishType.Delete(columns);
               if (intResult > 0) { return true; } else { return false; }
           } else {
               if (dt.Rows.Count == 0) {
                   columns = "PublID='" + SqlText(str_TypeID) + "'";
                   intResult = w_PublishType.Delete(columns);
                   if (intResult > 0) { return true; } else { return false; }
               } else {
                   // Builds an unquoted list from the channel rows and closes the parenthesis
                   // after the last one; for example, channels 3 and 8 give "ChannelID in (3,8)".
                   columns = "ChannelID in (";
                   for (int i = 0; i < dt.Rows.Count; i++) {
                       if (dt.Rows.Count - 1 > i)
                       {
                           columns = columns + dt.Rows[i]["ChannelID"].ToString() + ",";
                       }
                       else {
                           columns = columns + dt.Rows[i]["ChannelID"].ToString() + ")";
                       }
                   }
                   intResult = w_PublishChannelArea.Delete(columns);

                   columns = "";
                   intResult = 0;
                   columns = "PublID='" + SqlText(str_TypeID) + "'";
                   intResult = w_PublishChannels.Delete(columns);

                   columns = "";
                   intResult = 0;
                   columns = "PublID='" + SqlText(str_TypeID) + "'";
                   intResult = w_PublishType.Delete(columns);
                   if (intResult > 0)
                   {
                       str_DelResult = true;
                   }
                   else {
                       str_DelResult = false;
                   }
                   return str_DelResult;
               }
           }
       }
#endregion

       /// <summary>
       /// 转义SQL字符串中的单引号
       /// </summary>
       /// <param name="value"></param>
       /// <returns></returns>
       static string SqlText(string value)
       {
           // Doubles each single quote so the value stays inside its quotes, for example O'Brien
           // becomes O''Brien. Null becomes an empty string, so a null filter compares against the
           // empty value.
           return value == null ? "" : value.Replace("'", "''");
       }
    }
}
