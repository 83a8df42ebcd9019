/*
 * Deletes and edits photo rows in w_SelfSuitPhotos and video rows in Product_Video through the
 * DBOper table classes, using an SPID or ID condition built from an integer. Deletes first look up
 * the row and return or do nothing when none matches. Delete_Photos and Delete_Videos also remove
 * the stored file before the row; Delete_SuitPhotos removes only the row. Both photo deletes
 * return the image path with every occurrence of the ImgServer_Show setting replaced by "/". The
 * edit methods each write one column through Update_Row.
 */
using DBOper = Selnotec.www.DatasInfo.DataLayer.DBOper;using System;
using System.Web;
using Selnotec.PMethod.IOOper;
using System.Web.UI;
using Selnotec.PMethod;
using Selnotec.PMethod.Sql;
using Selnotec.www.DatasInfo.Common;
using System.Configuration;
using Selnotec.Card;
using Selnotec.www.DatasInfo.DataLayer.DBOper;
using Selnotec.www.Rules.Struct.Product;
using Selnotec.www.DatasInfo.TableAndRule.Products;
using Selnotec.www.DatasInfo.DataLayer.DataClasses;
using Selnotec.PMethod.DataConvert;
using System.Data;
using System.Data.SqlClient;

namespace Selnotec.www.Rules.Product
{
    public class Product_UploadFiles
    {
        /// <summary>
        /// 删除图片
        /// </summary>
        /// <param name="ID"></param>
        /// <returns></returns>
        public static string Delete_Photos(int ID)
        {
            string temp_con = "SPID=" + ID;
            DataTable dt = DBOper.w_SelfSuitPhotos.Select(temp_con);
            if (dt != null && dt.Rows.Count > 0)
            {
                // Only the first matching row is used; its SuitCode picks the folder and ImgPath
                // names the file.
                w_SelfSuitPhotos temp = new w_SelfSuitPhotos(dt.Rows[0]);
                PhotoFolder folder = new Struct.Product.PhotoFolder();

                // The file is deleted before the row, so if FileOper.DeleteFile throws, the
                // database row remains.
                FileOper.DeleteFile(Config.GetSelfSiutPhotoFolder(temp.SuitCode), temp.ImgPath);
                DBOper.w_SelfSuitPhotos.Delete(temp_con);

                // The ImgServer_Show app setting must exist, or ToString on a null value throws
                // after both deletes have already run; a "/" is inserted between folder and file
                // name.
                return Config.GetSelfSiutPhoto(temp.SuitCode).Replace(System.Configuration.ConfigurationManager.AppSettings["ImgServer_Show"].ToString(), "/") + "/" + temp.ImgPath;
            }
            else
            {
                return string.Empty;
            }
        }
        /// <summary>
        /// 删除图片
        /// </summary>
        /// <param name="SPID"></param>
        /// <returns></returns>
        public static string Delete_SuitPhotos(int SPID)
        {
            string temp_con = "SPID=" + SPID;
            DataTable dt = DBOper.w_SelfSuitPhotos.Select(temp_con);
            
            if (dt != null && dt.Rows.Count > 0)
            {
                w_SelfSuitPhotos temp = new w_SelfSuitPhotos(dt.Rows[0]);
                // Only the row is deleted here, with no file call, and the path from
                // getSuitPhotoFolder is joined to ImgPath with no "/" added.
                DBOper.w_SelfSuitPhotos.Delete(temp_con);
                return Config.getSuitPhotoFolder(temp.SuitCode).Replace(System.Configuration.ConfigurationManager.AppSettings["ImgServer_Show"].ToString(), "/") + temp.ImgPath;
            }
            else
            {
                return string.Empty;
            }
        }

        #region 修改

        /// <summary>
        /// Sets IsMain only on this one row; other photos of the same suit keep their own flags, so
        /// clearing an old main photo takes a separate call with false.
        /// </summary>
        public static void Update_Photos_Main(int ID, bool isMain)
        {
            string temp_con = "SPID=" + ID;
            string temp_update = "";

            if (isMain)
            {
                temp_update = "IsMain=1";
            }
            else
            {
                temp_update = "IsMain=0";
            }

            DBOper.w_SelfSuitPhotos.Update_Row(temp_update, temp_con, true);
        }
        /// <summary>
        /// 更改为主图
        /// </summary>
        /// <param name="SPID"></param>
        /// <param name="isMain"></param>
        public static void Update_SuitPhotos_Main(int SPID, bool isMain)
        {
            string temp_con = "SPID=" + SPID;
            string temp_update = "";

            if (isMain)
            {
                temp_update = "IsMain=1";
            }
            else
            {
                temp_update = "IsMain=0";
            }

            DBOper.w_SelfSuitPhotos.Update_Row(temp_update, temp_con, true);
        }
        /// <summary>
        /// 更改图片备注
        /// </summary>
        /// <param name="ID"></param>
        /// <param name="FileNote"></param>
        public static void Update_Photos_FileNote(int ID, string FileNote)
        {
            string temp_con = "SPID=" + ID;
            string temp_update = "";

            // The note goes through StringOper.SqlSafeString before it is placed between the
            // quotes of the ImgNote literal.
            temp_update = "ImgNote='" + StringOper.SqlSafeString(FileNote, true) + "'";

            DBOper.w_SelfSuitPhotos.Update_Row(temp_update, temp_con, true);
        }
        /// <summary>
        /// 更改图片备注
        /// </summary>
        /// <param name="SPID"></param>
        /// <param name="FileNote"></param>
        public static void Update_SuitPhotos_FileNote(int SPID, string FileNote)
        {
            string temp_con = "SPID=" + SPID;
            string temp_update = "";

            temp_update = "ImgNote='" + StringOper.SqlSafeString(FileNote, true) + "'";

            DBOper.w_SelfSuitPhotos.Update_Row(temp_update, temp_con, true);
        }

        #endregion

        #region Videos

        /// <summary>
        /// 删除视频文件
        /// </summary>
        /// <param name="ID"></param>
        public static void Delete_Videos(int ID)
        {
            string temp_con = "ID=" + ID;
            DataTable dt = DBOper.Product_Video.Select(temp_con);
            if (dt != null && dt.Rows.Count > 0)
            {
                Product_Video temp = new Product_Video(dt.Rows[0]);
                // Needs a live HTTP request, since the folder is mapped through
                // HttpContext.Current.Server; the folder always comes from VideoType._Other,
                // whatever the video row holds.
                FileOper.DeleteFile(System.Web.HttpContext.Current.Server.MapPath(Config.getProductUploadFolder(VideoType._Other)), temp.VideoFileName);
                DBOper.Product_Video.Delete(temp_con);
            }
        }
        #endregion

        #region 修改

        /// <summary>
        /// 更改视频备注
        /// </summary>
        /// <param name="ID"></param>
        /// <param name="FileNote"></param>
        public static void Update_Videos_FileNote(int ID, string FileNote)
        {
            string temp_con = "ID=" + ID;
            string temp_update = "";

            // Same single-column update pattern as the photo notes, writing VideoNote on the row
            // with this ID.
            temp_update = "VideoNote='" + StringOper.SqlSafeString(FileNote, true) + "'";

            DBOper.Product_Video.Update_Row(temp_update, temp_con, true);
        }
        #endregion
    }
}
